/*
 * Deletes the company whose Guid is carried in the command's Tag, then reloads the active view so
 * the deleted row disappears from it.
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
using Talrevan.Client.Pattern;

using Talrevan.Client.ApplicationBase.Gui.Controls.Panel;
using Talrevan.Client.UI.UtilityLibrary;

namespace Talrevan.Client.ApplicationBase.Commands
{
    public class DeleteCurrentCompany : AbstractMenuCommand
    {
        public override bool Run()
        {
            Guid id = (Guid)this.Tag;
            ServiceInterfaces.Company.DeleteCompanyById(id);
            // The view reloads only when the invoking control sits on the workbench form and the
            // active view implements IRefresh. A delete started from a dialog's control leaves the
            // view unrefreshed.
            Form owner = ((Control)this.Owner).FindForm();
            if (owner == WorkbenchSingleton.Workbench &&
                WorkbenchSingleton.Workbench.ActiveWorkbenchWindow.ViewContent is IRefresh)
            {
                ((IRefresh)WorkbenchSingleton.Workbench.ActiveWorkbenchWindow.ViewContent).Reload();
            }
            return true;
        }
    }
}
