using System;
using System.Drawing;
using System.Windows.Forms;
using Talrevan.Client.Pattern;

namespace Talrevan.Client.ApplicationBase.Gui.Components
{
    /// <summary>
    /// 列表面板：子类提供列表控件，本类把它放进页面容器并让它跟随Subject。
    /// </summary>
    public abstract class AbstractListPanel : UserControl, IObserver
    {
        protected Control m_listControl = null;
        protected System.Windows.Forms.Panel m_tabPage;
        protected ISubject m_subject = null;

        /// <summary>
        /// The list control is read here, before the derived constructor runs, so derived classes
        /// create it lazily in the getter.
        /// </summary>
        public AbstractListPanel()
        {
            this.m_tabPage = new System.Windows.Forms.Panel();
            this.m_tabPage.Dock = DockStyle.Fill;
            this.m_tabPage.BackColor = Color.White;
            Control list = this.ListControl;
            list.Location = new Point(8, 8);
            list.Size = new Size(684, 290);
            list.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_tabPage.Controls.Add(list);
            this.Controls.Add(this.m_tabPage);
            this.Size = new Size(700, 340);
        }

        protected abstract Control ListControl
        {
            get;
        }

        public ISubject Subject
        {
            get { return m_subject; }
            set
            {
                // Only the list control observes the subject; this panel keeps the reference just
                // for Reload.
                m_subject = value;
                // ListControl is read again here and in the constructor, so the getter must return
                // the same control instance every time.
                if (ListControl is IObserver)
                {
                    ((IObserver)ListControl).Subject = value;
                }
            }
        }

        /// <summary>
        /// 重新读取当前页
        /// </summary>
        public virtual void Reload()
        {
            // Only a pageable subject with a current view refetches its page; for any other
            // subject Reload does nothing.
            if (m_subject is PageableSubject && m_subject.CurrentView != null)
            {
                ((PageableSubject)m_subject).GetCurrentPage();
            }
        }
    }
}
