/*
 * Menu command that brings the company list window into the workbench and returns true.
 */
using System.Windows.Forms;

using Talrevan.Client.Core;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Core.Services;
using Talrevan.Client.Base.Gui;

using Talrevan.Client.ApplicationBase.Gui.Controls.ListView;
using Talrevan.Client.ApplicationBase.View.Content;

namespace Talrevan.Client.ApplicationBase.Commands
{
    public class ShowCompanyViewContent : AbstractMenuCommand
    {
        public override bool Run()
        {
            CompanyWorkbenchWindowContent.Content.ShowWorkbenchWindow();
            return true;
        }

    }
}
