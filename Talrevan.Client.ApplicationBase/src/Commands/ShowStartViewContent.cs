/*
 * Picks the first window at start: the search window when the user is online, otherwise the local
 * company list.
 */
using System.Windows.Forms;

using Talrevan.Client.Core;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Core.Services;
using Talrevan.Business.Security;
using Talrevan.Client.Base.Gui;

using Talrevan.Client.ApplicationBase.Gui.Controls.ListView;
using Talrevan.Client.ApplicationBase.View.Content;

namespace Talrevan.Client.ApplicationBase.Commands
{
    public class ShowStartViewContent : AbstractMenuCommand
    {
        public override bool Run()
        {
            // IsOnline is read once, so exactly one of the two windows is shown.
            if (UserSettings.Instance.IsOnline)
            {
                SearchWorkbenchWindowContent.Content.ShowWorkbenchWindow();
            }
            else
            {
                CompanyWorkbenchWindowContent.Content.ShowWorkbenchWindow();
            }
            return true;
        }

    }
}
