/*
 * Opens the web address of the company whose Guid is in the command's Tag with the shell's default
 * handler.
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
    public class ViewCompanyWeb : AbstractMenuCommand
    {
        public override bool Run()
        {
            Guid id = (Guid)this.Tag;
            CompanyData company = Talrevan.Business.ServiceInterfaces.Company.GetCompanyById(id);
            ShellExecute shellexe = new ShellExecute();
            // The first company row must exist; its Web field is used as stored, without adding a
            // scheme.
            shellexe.Path = company.Companys[0].Web;
            shellexe.Execute();

            return true;
        }
    }
}
