using System;
using System.Drawing;
using System.Windows.Forms;
using Talrevan.Client.Pattern;
using Talrevan.Client.Core.AddIns;
using Talrevan.Client.UI.Controls.Tab;

namespace Talrevan.Client.ApplicationBase.Gui.Components
{
    /// <summary>
    /// 详细面板：页面来自插件树 /Workspace/{类名}/TabPages 的 AbstractTabPage 项，
    /// 每页显示Subject当前记录。
    /// </summary>
    public abstract class AbstractDetailPanel : UserControl, IObserver
    {
        protected AbstractSubject m_subject = null;
        protected ShadowTabControl m_tabControl;
        protected AbstractTabPage[] m_pages;

        public AbstractDetailPanel()
        {
            this.m_tabControl = new ShadowTabControl();
            this.m_tabControl.Dock = DockStyle.Fill;
            // The tab pages come from the add-in tree under the concrete class's name, so the tree
            // path must match the subclass name.
            this.m_pages = (AbstractTabPage[])AddInTreeSingleton.AddInTree.GetTreeNode("/Workspace/" + GetType().Name + "/TabPages").BuildChildItems(this).ToArray(typeof(AbstractTabPage));
            this.m_tabControl.TabPages.AddRange(this.m_pages);
            this.Controls.Add(this.m_tabControl);
            this.Size = new Size(700, 340);
        }

        public abstract string Title
        {
            get;
        }

        public ISubject Subject
        {
            get { return m_subject; }
            set
            {
                if (m_subject != null)
                    m_subject.ItemChanged -= new EventHandler(m_subject_ItemChanged);
                m_subject = (AbstractSubject)value;
                if (m_subject != null)
                    m_subject.ItemChanged += new EventHandler(m_subject_ItemChanged);
            }
        }

        private void m_subject_ItemChanged(object sender, EventArgs e)
        {
            Guid id = m_subject.CurrentItemId;
            foreach (AbstractTabPage page in m_pages)
            {
                page.EntityIdentity = id;
                // Every page gets the new id, but only dirty pages reload, and never for an empty
                // id. A reloaded page is not reloaded again until it is marked dirty.
                if (page.IsDirty && id != Guid.Empty)
                {
                    page.ContentPanel.EntityId = id;
                    page.ContentPanel.Reload();
                    page.IsDirty = false;
                }
            }
        }
    }
}
