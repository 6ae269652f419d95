/*
 * Prints one company's details and counts each print in a property held by the PropertyService. It
 * refuses once the stored count exceeds 300. The company id comes from the command's Tag and is
 * loaded into a new detail dialog, which prints it.
 */
using System;
using System.Windows.Forms;

using Talrevan.Business;
using Talrevan.Business.Application.Entities;
using Talrevan.Client.Core;
using Talrevan.Client.Core.AddIns;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Core.Services;

using Talrevan.Client.ApplicationBase.Gui.Dialogs;

namespace Talrevan.Client.ApplicationBase.Commands
{
    public class PrintCurrentCompany : AbstractMenuCommand
    {
        public override bool Run()
        {
            PropertyService service = (PropertyService)ServiceManager.Services.GetService(typeof(PropertyService));
            // A missing property counts as 0. A stored 300 still passes and is saved as 301, and
            // 301 is refused.
            int count = service.GetProperty("Talrevan.Client.ApplicationBase.PrinterCounter", 0);
            if (count > 300)
            {
                MessageBox.Show("体验版用户最多只能打印300条信息！");
                return true;
            }
            count++;
            // The raised count is stored before printing, so a print that then fails still counts.
            service.SetProperty("Talrevan.Client.ApplicationBase.PrinterCounter", count);
            CompanyDetailDialog dialog = new CompanyDetailDialog();
            dialog.Owner = ((Control)this.Owner).FindForm();
            Guid id = (Guid)this.Tag;
            dialog.LoadCompany(id);
            dialog.Print();
            return true;
        }
    }
}
