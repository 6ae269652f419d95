/*
 * Starts a print preview on the CompanyContentPagePanel that owns the command and raises the
 * shared print counter. With any other owner, Run returns true without acting.
 */
using System.Windows.Forms;

using Talrevan.Business;
using Talrevan.Business.Application.Entities;
using Talrevan.Client.Core;
using Talrevan.Client.Core.AddIns;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Core.Services;

using Talrevan.Client.ApplicationBase.Gui.Controls.Panel;

namespace Talrevan.Client.ApplicationBase.Commands
{
    public class PrintPreviewCurrentCompanyInDialog : AbstractMenuCommand
    {
        public override bool Run()
        {
            if (this.Owner is CompanyContentPagePanel)
            {
                PropertyService service = (PropertyService)ServiceManager.Services.GetService(typeof(PropertyService));
                int count = service.GetProperty("Talrevan.Client.ApplicationBase.PrinterCounter", 0);
                // A stored 300 still passes and becomes 301; from 301 on, the preview is refused
                // with a message.
                if (count > 300)
                {
                    MessageBox.Show("体验版用户最多只能打印300条信息！");
                    return true;
                }
                count++;
                // The count rises before the preview opens, even if nothing is then printed.
                service.SetProperty("Talrevan.Client.ApplicationBase.PrinterCounter", count); 

                CompanyContentPagePanel panel = (CompanyContentPagePanel)this.Owner;
                panel.PrintPreview();
            }
            return true;
        }
    }
}
