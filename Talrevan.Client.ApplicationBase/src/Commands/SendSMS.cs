using System;
using System.Windows.Forms;

using Talrevan.Business;
using Talrevan.Business.Application.Entities;
using Talrevan.Client.Core;
using Talrevan.Client.Core.AddIns;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Core.Services;
using Talrevan.Client.Base.Gui;

using Talrevan.Client.ApplicationBase.Gui.Dialogs;


namespace Talrevan.Client.ApplicationBase.Commands
{
    public class SendSMS : AbstractMenuCommand
    {
        public override bool Run()
        {
            // The using block disposes the dialog after its modal run.
            using(SMSDialog dialog = new SMSDialog())
            {
                Guid id = (Guid)this.Tag;
                CompanyData company = Talrevan.Business.ServiceInterfaces.Company.GetCompanyById(id);
                string mobile = company.Companys[0].MobilePhone;
                // The mobile number is stripped of dashes and spaces the same way as in PhoneCall.
                // A company with no mobile number leaves the number to type.
                if (mobile != null)
                    dialog.phone = mobile.Replace("-", "").Replace(" ", "");
                dialog.ShowDialog((Form)WorkbenchSingleton.Workbench);
            }
            return true;
        }
    }
}
