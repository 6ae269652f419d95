/*
 * Window for the 特色数据 panel that builds its own list, brief and detail panels plus a record
 * navigator and binds them to the ServerDataSubject. Construction lays out the controls, selects
 * the list tab and wires the subject without fetching a record. Assigning Subject later rewires
 * the parts and asks the subject for its first record, reporting any failure in a message box.
 */
using System;
using System.Windows.Forms;
using Talrevan.Client.Base.Gui;
using Talrevan.Client.UI.Controls.WorkingDesk;
using Talrevan.Client.Pattern;
using Talrevan.Client.ApplicationBase.Gui.Components;
using Talrevan.Client.ApplicationBase.Gui.Controls.Panel;
using Talrevan.Client.ApplicationBase.Business;
using Talrevan.Client.UI.Controls;

namespace Talrevan.Client.ApplicationBase.View.WorkbenchWindow
{
    /// <summary>
    /// Description of ServerDataWorkbenchWindow.
    /// </summary>
    public class ServerDataWorkbenchWindow : SplitterDesk, IObserver
    {
        AbstractViewContent content = null;
        RecordNavCtrl recordNavCtrl;
        protected ISubject m_subject;

        #region 构造函数
        public ServerDataWorkbenchWindow()
        {
            InitializeComponent2();
            this.Title = "特色数据";
        }
        #endregion

        #region Content属性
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
        #endregion

        private void InitializeComponent2()
        {
            recordNavCtrl = new RecordNavCtrl();
            this.recordNavCtrl.NavigationType = RecordNavCtrl.NavigationTypeEnum.Record;
            this.panelControl.Controls.Add(this.recordNavCtrl);
            this.ListControl = new ServerDataListPanel();
            this.BriefContentControl = new ServerDataBriefContentPanel();
            // The detail slot reuses CompanyDetailPanel rather than a panel specific to this view.
            this.DetailContentControl = new CompanyDetailPanel();
            
            tpList.Selected = true;

            // This binds the subject during construction; unlike the Subject setter, this path
            // does not call GetFirstRecord.
            this.ConfigureSubject();
        }

        protected virtual void ConfigureSubject()
        {
            // Each call looks the subject up again by type, so m_subject is overwritten with the
            // ServerDataSubject whatever it held before.
            this.m_subject = SubjectManager.Subjects.GetSubject(typeof(ServerDataSubject));

            ((AbstractListPanel)this.ListControl).Subject = m_subject;
            // The brief panel gets no subject here; only the list panel, the navigator and the
            // detail panel are bound.
            this.recordNavCtrl.Subject = m_subject;
            ((AbstractDetailPanel)this.DetailContentControl).Subject = m_subject;
        }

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
                    // ConfigureSubject reloads m_subject from SubjectManager, so the value just
                    // stored is replaced before the null check and the first-record fetch act on
                    // it.
                    this.ConfigureSubject();

                    if (this.m_subject != null)
                    {
                        ((PageableSubject)this.Subject).GetFirstRecord();

                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show("数据查询出错，请重试!+\r\n" + e.Message, "异常",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

    }
}
