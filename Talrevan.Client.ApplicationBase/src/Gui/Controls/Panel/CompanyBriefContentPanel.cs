/*
 * Company list panel actions: Delete asks a confirmation question and, only on a true answer,
 * deletes the subject's current item by id and then reloads the subject's current page.
 * EditCurrentItem opens a company edit dialog loaded with that id, modal over the workbench.
 */
using System.Windows.Forms;
using Talrevan.Client.ApplicationBase.Gui.Dialogs;
using Talrevan.Client.Base.Gui;
using Talrevan.Client.Pattern;
using static Talrevan.Business.ServiceInterfaces;
using Talrevan.Client.ApplicationBase.Gui.Components;
using Talrevan.Client.UI;

namespace Talrevan.Client.ApplicationBase.Gui.Controls.Panel
{
    public class CompanyBriefContentPanel : AbstractBriefContentPanel
    {
        public CompanyBriefContentPanel()
            : base()
        {
        }

        public override void Delete()
        {
            // The containing form must be an AbstractForm, or the cast throws.
            if (((AbstractForm)this.FindForm()).MessageService.AskQuestion("确实要删除该客户资料吗？") == true)
            {
                Company.DeleteCompanyById(m_subject.CurrentItemId);
                ((PageableSubject)m_subject).GetCurrentPage();
            }
        }

        protected override void EditCurrentItem()
        {
            using (CompanyEditDialog dlg = new CompanyEditDialog())
            {
                dlg.LoadData(m_subject.CurrentItemId);
                dlg.ShowDialog((Form)WorkbenchSingleton.Workbench);
            }
        }
    }
}
