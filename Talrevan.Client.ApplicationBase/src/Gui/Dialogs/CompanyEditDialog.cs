using System;
using System.Windows.Forms;
using Talrevan.Client.ApplicationBase.Gui.Components;
using Talrevan.Client.ApplicationBase.Gui.Controls.Panel;

namespace Talrevan.Client.ApplicationBase.Gui.Dialogs
{
    /// <summary>
    /// 企业资料编辑对话框
    /// </summary>
    public class CompanyEditDialog : AbstractEditDialog
    {
        protected override AbstractEditPanel EditPanel
        {
            get
            {
                // Created on first read and reused afterwards, so every caller gets the same
                // panel.
                if (m_editPanel == null)
                    m_editPanel = new CompanyEditPanel();
                return m_editPanel;
            }
        }

        public override string IconImage
        {
            get { return "Icons.16x16.Edit"; }
        }

        public override string Title
        {
            get { return "编辑企业资料"; }
        }

        /// <summary>
        /// All three paths share the /Dialogs/CompanyEditDialog prefix.
        /// </summary>
        protected override string MenuPath
        {
            get { return "/Dialogs/CompanyEditDialog/MainMenu"; }
        }

        protected override string ToolBarPath
        {
            get { return "/Dialogs/CompanyEditDialog/ToolBar"; }
        }

        protected override string StatusBarPath
        {
            get { return "/Dialogs/CompanyEditDialog/StatusBar"; }
        }
    }
}
