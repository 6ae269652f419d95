/*
 * Menu command that opens the password change dialog modally over the main workbench window.
 */
using System.Windows.Forms;

using Talrevan.Client.Core;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Core.Services;
using Talrevan.Client.Base.Gui;

using Talrevan.Client.ApplicationBase.Gui.Dialogs;

namespace Talrevan.Client.ApplicationBase.Commands
{
    public class ChangePassword : AbstractMenuCommand
    {
        public override bool Run()
        {
            using(ChangePasswordDialog dialog = new ChangePasswordDialog())
            {
                // Passing the workbench cast to Form makes it the dialog's owner; the cast throws
                // if the workbench is not a Form.
                dialog.ShowDialog((Form)WorkbenchSingleton.Workbench);
            }
            return true;
        }
    }
}
