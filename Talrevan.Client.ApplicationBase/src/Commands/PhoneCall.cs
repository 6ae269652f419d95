/*
 * Looks up the company whose Guid is in the command's Tag and opens the phone call dialog modally
 * with its number filled in.
 */
using System;
using System.Windows.Forms;

using Talrevan.Business;
using Talrevan.Business.Application.Entities;
using Talrevan.Client.Core;
using Talrevan.Client.Core.AddIns;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Core.Services;
using Talrevan.Client.Base.Gui;

using Talrevan.Client.ApplicationBase.Gui;

namespace Talrevan.Client.ApplicationBase.Commands
{
    public class PhoneCall : AbstractMenuCommand
    {
        public override bool Run()
        {
            // The dialog is created first, so the using block also disposes it if the lookup below
            // throws.
            using(PhoneCallDialog dialog = new PhoneCallDialog())
            {  
                Guid id = (Guid)this.Tag;
                CompanyData company = Talrevan.Business.ServiceInterfaces.Company.GetCompanyById(id);
                // The id must match a stored company, because the first row is read without
                // checking the row count.
                string phone = company.Companys[0].Phone;
                // Dashes and spaces are removed before dialling, for example "010-1234 5678"
                // becomes "01012345678". A company with no phone leaves the number to type.
                if (phone != null)
                    dialog.phone = phone.Replace("-", "").Replace(" ", "");
                dialog.ShowDialog((Form)WorkbenchSingleton.Workbench);
            }
            return true;
        }
    }
}
