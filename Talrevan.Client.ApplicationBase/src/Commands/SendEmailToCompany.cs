/*
 * Opens the user's default mail client addressed to the company whose Guid is in the command's
 * Tag.
 */
using System;
using System.Windows.Forms;

using Talrevan.Business;
using Talrevan.Business.Application.Entities;
using Talrevan.Client.Core;
using Talrevan.Client.Core.AddIns;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Core.Services;
using Talrevan.Client.Shell;

namespace Talrevan.Client.ApplicationBase.Commands
{
    public class SendEmailToCompany : AbstractMenuCommand
    {
        public override bool Run()
        {
            Guid id = (Guid)this.Tag;
            CompanyData company = Talrevan.Business.ServiceInterfaces.Company.GetCompanyById(id);
            ShellExecute shellexe = new ShellExecute();
            // The mailto: prefix lets the shell hand the path to the mail handler; a null address
            // leaves just "mailto:". The lookup must return at least one row.
            shellexe.Path = "mailto:" + company.Companys[0].EmailAddress;
            shellexe.Execute();

            return true;
        }
    }
}
