/*
 * Asks the owning company list view to print all of its checked companies.
 */
using System.Windows.Forms;

using Talrevan.Business;
using Talrevan.Business.Application.Entities;
using Talrevan.Client.Core;
using Talrevan.Client.Core.AddIns;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Core.Services;

using Talrevan.Client.ApplicationBase.Gui.Controls.ListView;

namespace Talrevan.Client.ApplicationBase.Commands
{
    public class PrintAllCheckedCompany : AbstractMenuCommand
    {
        public override bool Run()
        {
            // The command's Owner must be a CompanyListView; any other owner makes the cast throw.
            CompanyListView companyListView = (CompanyListView)this.Owner;
            companyListView.PrintAllCheckedCompany();
            return true;
        }
    }
}
