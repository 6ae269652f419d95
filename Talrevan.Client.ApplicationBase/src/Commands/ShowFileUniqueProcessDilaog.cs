/*
 * Menu command that shows the file duplicate-row processing dialog modally over the workbench.
 */
using System.Windows.Forms;

using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Core.Services;
using Talrevan.Client.Base.Gui;

using Talrevan.Client.ApplicationBase.Gui.Dialogs;

namespace Talrevan.Client.ApplicationBase.Commands
{
    public class ShowFileUniqueProcessDilaog : AbstractMenuCommand
    {
        public override bool Run()
        {
            // The using block disposes the dialog once ShowDialog returns.
            using (FileUniqueRowProcessDialog dialog = new FileUniqueRowProcessDialog())
            {
                dialog.ShowDialog((Form)WorkbenchSingleton.Workbench);
            }
            return true;
        }
    }
}
