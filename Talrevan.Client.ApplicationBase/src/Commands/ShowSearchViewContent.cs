/*
 * Shows the search window only while the user is online and reports through its result whether it
 * did.
 */
using System.Windows.Forms;

using Talrevan.Client.Core;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Core.Services;
using Talrevan.Client.Base.Gui;

using Talrevan.Client.ApplicationBase.Gui.Controls.ListView;
using Talrevan.Client.ApplicationBase.View.Content;
using Talrevan.Business.Security;

namespace Talrevan.Client.ApplicationBase.Commands
{
    public class ShowSearchViewContent : AbstractMenuCommand
    {
        public override bool Run()
        {
            if (UserSettings.Instance.IsOnline)
            {
                SearchWorkbenchWindowContent.Content.ShowWorkbenchWindow();
                return true;
            }
            // When the user is offline nothing opens and Run returns false.
            return false;
        }

    }
}
