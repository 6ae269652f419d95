/*
 * Menu command that shows the group email dialog without blocking, owned by the workbench window.
 */
using System.Windows.Forms;

using Talrevan.Client.Core;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Core.Services;
using Talrevan.Client.Base.Gui;

using Talrevan.Client.ApplicationBase.Gui.Dialogs;

namespace Talrevan.Client.ApplicationBase.Commands
{
    public class ShowGroupSendEmailDialog : AbstractMenuCommand
    {
        public override bool Run()
        {
            //Get the instance of the dialog.
            GroupSendEmailDialog dialog = GroupSendEmailDialog.Instance;
            dialog.Owner = (Form)WorkbenchSingleton.Workbench;
            // Show returns at once, so this command neither waits for the dialog nor disposes it.
            dialog.Show();
            return true;
        }

    }
}
