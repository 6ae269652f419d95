using System;
using System.Drawing;
using System.Windows.Forms;
using Talrevan.Client.UI;
using Talrevan.Client.ApplicationBase.Gui.Controls.Panel;

namespace Talrevan.Client.ApplicationBase.Gui.Dialogs
{
    /// <summary>
    /// 显示、打印一个客户的详细资料
    /// </summary>
    public class CompanyDetailDialog : AbstractForm
    {
        private CompanyContentPagePanel m_panel;

        public CompanyDetailDialog()
        {
            this.m_panel = new CompanyContentPagePanel();
            this.m_panel.Dock = DockStyle.Fill;
            this.Controls.Add(this.m_panel);
            // A fixed 600 by 420 client area, centred on the owner.
            this.ClientSize = new Size(600, 420);
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
            this.Text = "客户资料";
        }

        public void LoadCompany(Guid id)
        {
            // The id is set before Reload so the reload reads this company.
            this.m_panel.EntityId = id;
            this.m_panel.Reload();
        }

        /// <summary>
        /// Print and PrintPreview act on whichever company was loaded last.
        /// </summary>
        public void Print()
        {
            this.m_panel.Print();
        }

        public void PrintPreview()
        {
            this.m_panel.PrintPreview();
        }
    }
}
