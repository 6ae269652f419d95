/*
 * Prints the company shown in the CompanyContentPagePanel that owns the command, under the same
 * print counter as the other print commands. With any other owner, Run does nothing and returns
 * true.
 */
using System.Windows.Forms;

using Talrevan.Business;
using Talrevan.Business.Application.Entities;
using Talrevan.Client.Core;
using Talrevan.Client.Core.AddIns;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Core.Services;

using Talrevan.Client.ApplicationBase.Gui.Controls.Panel;
using Talrevan.Client.ApplicationBase.Gui.Dialogs;

namespace Talrevan.Client.ApplicationBase.Commands
{
    public class PrintCurrentCompanyInDialog : AbstractMenuCommand
    {
        public override bool Run()
        {
            if (this.Owner is CompanyContentPagePanel)
            {
                PropertyService service = (PropertyService)ServiceManager.Services.GetService(typeof(PropertyService));
                int count = service.GetProperty("Talrevan.Client.ApplicationBase.PrinterCounter", 0);
                // Here the limit is reached at a stored count of 300: a stored 299 passes and is
                // saved as 300, and after that printing is refused.
                if (count >= 300)
                {
                    MessageBox.Show("体验版用户最多只能打印300条信息！");
                    return true;
                }
                count++;
                // The counter is saved before printing starts, so a print that fails still counts.
                service.SetProperty("Talrevan.Client.ApplicationBase.PrinterCounter", count); 

                CompanyContentPagePanel panel = (CompanyContentPagePanel)this.Owner;
                panel.Print();
            }
            return true;
        }
    }
}
