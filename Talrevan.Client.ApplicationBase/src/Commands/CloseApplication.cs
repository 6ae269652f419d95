/*
 * Menu command that closes the main workbench window, which must be a DefaultWorkbench for the
 * cast to succeed.
 */
using Talrevan.Client.Core;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Core.Services;
using Talrevan.Client.Base.Gui;
using Talrevan.Client.GuiBase.Gui;

using Talrevan.Client.ApplicationBase.Gui;

namespace Talrevan.Client.ApplicationBase.Commands
{
    public class CloseApplication : AbstractMenuCommand
    {
        public override bool Run()
        {
            ((DefaultWorkbench)WorkbenchSingleton.Workbench).Close();
            return true;
        }
    }
}
