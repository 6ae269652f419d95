/*
 * Opens the detail dialog for the company whose Guid is in the command's Tag, without blocking the
 * caller.
 */
using System;
using System.Windows.Forms;

using Talrevan.Client.Base;
using Talrevan.Client.Base.Gui;
using Talrevan.Client.Core;
using Talrevan.Client.Core.AddIns;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Core.Services;

using Talrevan.Client.ApplicationBase;
using Talrevan.Client.ApplicationBase.Gui.Dialogs;

namespace Talrevan.Client.ApplicationBase.Commands
{
    public class ShowCurrentCompany : AbstractMenuCommand
    {
        public override bool Run()
        {

            CompanyDetailDialog dialog = new CompanyDetailDialog();
            // The dialog is owned by the invoking control's form and is not disposed here, because
            // Show returns at once.
            dialog.Owner = ((Control)this.Owner).FindForm();
            Guid id = (Guid)this.Tag;
            dialog.LoadCompany(id);
            dialog.Show();
             return true;
        }
    }
}
