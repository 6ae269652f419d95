/*
 * Opens a company's detail dialog without blocking and starts a print preview of it. It reads and
 * raises the shared print counter and blocks once that counter exceeds 300.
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
    public class PrintPreviewCurrentCompany : AbstractMenuCommand
    {
        public override bool Run()
        {
            PropertyService service = (PropertyService)ServiceManager.Services.GetService(typeof(PropertyService));
            // A stored 300 still passes and is saved as 301; from 301 on, the preview is refused.
            int count = service.GetProperty("Talrevan.Client.ApplicationBase.PrinterCounter", 0);
            if (count > 300)
            {
                MessageBox.Show("体验版用户最多只能打印300条信息！");
                return true;
            }
            count++;
            service.SetProperty("Talrevan.Client.ApplicationBase.PrinterCounter", count);
            // The dialog is shown before PrintPreview and is not disposed here, so it stays open
            // after the preview, owned by the invoking control's form.
            CompanyDetailDialog dialog = new CompanyDetailDialog();
            dialog.Owner = ((Control)this.Owner).FindForm();
            Guid id = (Guid)this.Tag;
            dialog.LoadCompany(id);
            dialog.Show();
            dialog.PrintPreview();
            return true;
        }
    }
}
