/*
 * Abstract split-view window that binds a list panel, a brief panel, a detail panel and a record
 * navigator to one subject. Subclasses supply the three panels through abstract properties, and
 * the constructor installs them into the SplitterDesk slots and selects the list tab. Assigning
 * Subject hands the subject to all four parts and asks it for its first record. Reload refreshes
 * the list and brief panels, while Query and Print are left to subclasses.
 */
#region Using directives

using System;
using System.Windows.Forms;
using Talrevan.Client.Win32;
using Talrevan.Client.Pattern;
using Talrevan.Client.Base.Gui;
using Talrevan.Client.ApplicationBase.Gui.Components;
using Talrevan.Client.UI.Controls.WorkingDesk;
#endregion

namespace Talrevan.Client.ApplicationBase.View.WorkbenchWindow
{
    public abstract class AbstractSplitterWorkbenchWindow : SplitterDesk, IObserver
    {
        protected ISubject m_subject;
        AbstractViewContent content = null;
        protected Control m_briefContentPanel = null;
        protected Control m_detailPanel = null;
        protected Control m_listPanel = null;
        private Talrevan.Client.UI.Controls.RecordNavCtrl recordNavCtrl;

        public AbstractSplitterWorkbenchWindow()
        {
            // This runs inside the base constructor, so the subclass panel getters execute before
            // the subclass constructor body; they can rely only on state they create lazily
            // themselves.
            InitializeComponent2();
        }

        public abstract AbstractBriefContentPanel BriefContentPanel { get; }
        public AbstractViewContent Content
        {
            get
            {
                return content;
            }

            set
            {
                content = value;
            }
        }
        public abstract AbstractDetailPanel DetailPanel { get; }
        public abstract AbstractListPanel ListPanel { get; }

        /// <summary>
        /// 重新加载本视图的列表数据
        /// </summary>
        public void Reload()
        {
            // The list is reloaded before the brief panel; the detail panel and the navigator are
            // not reloaded here.
            this.ListPanel.Reload();  
            this.BriefContentPanel.Reload();
        }

        private void InitializeComponent2()
        {
            // The navigator is created before the panels are read, because a subclass getter may
            // set Subject, and ConfigureSubject then uses recordNavCtrl; the BriefContentPanel
            // getter in CompanyWorkbenchWindow does exactly that.
            recordNavCtrl = new Talrevan.Client.UI.Controls.RecordNavCtrl();
            this.recordNavCtrl.NavigationType =
                Talrevan.Client.UI.Controls.RecordNavCtrl.NavigationTypeEnum.Record;
            this.panelControl.Controls.Add(this.recordNavCtrl);
            //设定子类提供分析面板
            this.ListControl =
                this.ListPanel;
            //设定子类提供简介面板
            this.BriefContentControl =
                this.BriefContentPanel;
            //设定子类提供详细面板
            this.DetailContentControl =
                this.DetailPanel;

            tpList.Selected = true;
        }

        public abstract void Query();

        public abstract void Print();

        protected virtual void ConfigureSubject()
        {
            // Each panel is read through its property, so a panel not yet created is built here;
            // for example, the detail panel in CompanyWorkbenchWindow is first created during this
            // call.
            this.ListPanel.Subject = m_subject;
           
            this.BriefContentPanel.Subject = m_subject;
            this.recordNavCtrl.Subject = m_subject;
            this.DetailPanel.Subject = m_subject;
        }

        /// <summary>
        /// 设置或读取本视图对应的Subject。通过设置本属性将激发整个视图的联动。
        /// </summary>
        public ISubject Subject
        {
            get
            {
                return m_subject;
            }
            set
            {
                m_subject = value;

                try
                {
                    this.ConfigureSubject();

                    // A null subject is still passed to the panels, but no record is fetched. A
                    // non-null subject must be a PageableSubject, or the cast throws and the error
                    // is reported in the message box below.
                    if (this.m_subject != null)
                    {
                        ((PageableSubject)this.Subject).GetFirstRecord();
                        
                    }
                }
                catch (Exception e)
                {
                    // Any error from wiring the subject or fetching the first record is shown to
                    // the user rather than propagated to the caller.
                    MessageBox.Show("数据查询出错，请重试!+\r\n" + e.Message, "异常",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
    }
}
