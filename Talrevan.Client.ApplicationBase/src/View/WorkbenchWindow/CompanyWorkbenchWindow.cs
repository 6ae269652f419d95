/*
 * Company split view that adds an export command to the linked list, brief and detail panels. A
 * click opens an export dialog, builds an ExportHelper from its file, list view and size limit,
 * shows a non-modal progress dialog owned by the workbench, and starts the export on a new thread.
 * The helper's Progressing and Finished events are marshalled back to this window to update and
 * then close the dialog. Closing the dialog leads to an offer to open the exported file or its
 * folder. Reading BriefContentPanel for the first time also attaches the CompanySubject.
 */
#region Using directives

using System;
using System.Threading;
using System.Windows.Forms;
using Talrevan.Client.Win32;
using Talrevan.Client.Pattern;

using Talrevan.Client.Base.Gui;
using Talrevan.Client.ApplicationBase.Business;
using Talrevan.Client.ApplicationBase.Gui.Components;
using Talrevan.Client.ApplicationBase.Gui.Controls.Panel;
using Talrevan.Client.ApplicationBase.Gui.Dialogs;
using Talrevan.Client.Shell;
using System.IO;

#endregion

namespace Talrevan.Client.ApplicationBase.View.WorkbenchWindow
{
    /// <summary>
    /// 点击搜索结果产生的窗体，该窗体是可停靠窗体
    /// </summary>
    public class CompanyWorkbenchWindow : AbstractSplitterWorkbenchWindow
    {
        private ExportHelper exportHelper;
        private ExportProgressDialog dlgProgress;

        public CompanyWorkbenchWindow()
        {
            // The base command labels are reused here: lblCommandNew becomes the export command.
            this.lblCommandList.Visible = true;
            this.lblCommandNew.Text = "导出";
            this.lblCommandNew.Click += new EventHandler(lblCommandNew_Click);
            this.lblCommandDetail.Visible = true;
        }

        public override AbstractBriefContentPanel BriefContentPanel
        {
            get
            {
                if (m_briefContentPanel == null)
                {
                    m_briefContentPanel = new CompanyBriefContentPanel();
                    // Setting Subject while the brief panel is first built is what links all
                    // panels and the navigator to the CompanySubject, which is looked up from
                    // SubjectManager by type.
                    this.Subject =
                        SubjectManager.Subjects.GetSubject(typeof(CompanySubject));
                }
                return (AbstractBriefContentPanel)m_briefContentPanel;
            }
        }

        public override AbstractListPanel ListPanel
        {
            get
            {
                if (m_listPanel == null)
                {
                    m_listPanel = new CompanyListPanel();
                }
                return (AbstractListPanel)m_listPanel;
            }
        }

        public override AbstractDetailPanel DetailPanel
        {
            get
            {
                if (m_detailPanel == null)
                {
                    m_detailPanel = new CompanyDetailPanel();
                }
                return (AbstractDetailPanel)m_detailPanel;
            }
        }

        #region override member functions
        /// <summary>
        /// Query and Print are empty, so the content's Query and Print calls have no effect on this
        /// view.
        /// </summary>
        public override void Query()
        {

        }

        public override void Print()
        {
        }
        #endregion override member functions

        private void exportHelper_Progressing(object sender, EventArgs e)
        {
            // Raised on the export thread; the dialog is set on the window's thread (X11 takes no calls from two threads).
            this.BeginInvoke(new MethodInvoker(delegate { this.dlgProgress.Tip = "正在导出数据:第" + this.exportHelper.CurrentRecordIndex.ToString() + "条共" + this.exportHelper.RecordCounter.ToString() + "条"; }));
        }

        private void exportHelper_Finished(object sender, EventArgs e)
        {
            // The dialog is hidden and closed inside the same marshalled call, so its Closed
            // handler runs on this window's thread.
            this.BeginInvoke(new MethodInvoker(delegate
            {
                this.dlgProgress.Tip = "数据导出完毕！";
                this.dlgProgress.Visible = false;
                this.dlgProgress.Close();
            }));
        }

        private void lblCommandNew_Click(object sender, EventArgs e)
        {
            ExportDialog dlg = new ExportDialog();
            // Any result other than OK, such as Cancel, ends the click with no export started and
            // no progress dialog shown.
            DialogResult result = dlg.ShowDialog(this);
            if (result != DialogResult.OK)
                return;

            // The dialog is hidden before the export starts; its File, ListView and MaxSize values
            // are still read after hiding.
            dlg.Hide();
            string file = dlg.File;
            ListView lv = dlg.ListView;
            exportHelper = new ExportHelper(file, lv);
            exportHelper.MaxSize = dlg.MaxSize;
            exportHelper.Progressing += new EventHandler(exportHelper_Progressing);
            exportHelper.Finished += new EventHandler(exportHelper_Finished);
            dlgProgress = new ExportProgressDialog();
            // The cast assumes the workbench object is a Form; as the owner, that form keeps the
            // progress dialog above it.
            this.dlgProgress.Owner = (Form)WorkbenchSingleton.Workbench;
            this.dlgProgress.Closed += new EventHandler(dlgProgress_Closed);
            this.dlgProgress.Show();
            // The export runs on a separate thread so the form stays responsive. exportHelper and
            // dlgProgress are replaced on every export.
            Thread exportThread = new Thread(new ThreadStart(exportHelper.Export));
            // The thread is started without being kept or joined; completion is reported only
            // through the Finished event.
            exportThread.Start();
        }

        void dlgProgress_Closed(object sender, EventArgs e)
        {
            // Nothing is offered unless CanOpen is true. When FileCounter is exactly 2, the file
            // itself is offered; any other count offers the folder that holds exportHelper.File.
            if (exportHelper.CanOpen)
            {
                if (exportHelper.FileCounter == 2)
                {
                    DialogResult result = MessageBox.Show(this, "打开导出的文件吗？",
                            "打开文件", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        ShellExecute shell = new ShellExecute();
                        shell.Path = exportHelper.File;
                        shell.Execute();
                    }
                }
                else
                {
                    DialogResult result = MessageBox.Show(this, "数据已经导出并保存到多个文件，要打开导出文件夹吗？",
                            "打开文件夹", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        // Path.GetDirectoryName removes the file name, so a file C:\out\data.xls
                        // gives the folder C:\out.
                        string dir = Path.GetDirectoryName(exportHelper.File);
                        ShellExecute shell = new ShellExecute();
                        shell.Path = dir;
                        shell.Execute();
                    }
                }
            }

        }

    }
}
