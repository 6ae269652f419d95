/*
 * Search panel window built on SplitterDesk, with a list panel and a brief panel but no detail
 * panel, record navigator or subject. The constructor adds a tip label to the command strip,
 * installs SearchListPanel.Instance and a new brief panel, and selects the list tab. It then sets
 * the title and hides the three command labels.
 */
#region Using directives

using System.Windows.Forms;
using Talrevan.Client.Win32;
using Talrevan.Client.Pattern;
using Talrevan.Client.Base.Gui;
using Talrevan.Client.UI.Controls.WorkingDesk;
using Talrevan.Client.ApplicationBase.Gui.Controls.Panel;

#endregion

namespace Talrevan.Client.ApplicationBase.View.WorkbenchWindow
{
    /// <summary>
    /// 搜索引擎工作台窗体
    /// </summary>
    public class SearchWorkbenchWindow : SplitterDesk
    {
        private System.Windows.Forms.Label lblTip = null;
        private System.ComponentModel.IContainer components = null;

        public SearchWorkbenchWindow()
        {
            InitializeComponent2();
            this.ListControl = SearchListPanel.Instance;
            this.BriefContentControl = new SearchBriefContentPanel();
            tpList.Selected = true;
            this.Title = "搜索面板";
            // All three base command labels are hidden, so this window offers no list, new or
            // detail command.
            this.lblCommandList.Visible = false;
            this.lblCommandNew.Visible = false;
            this.lblCommandDetail.Visible = false;
        }

        private void InitializeComponent2()
        {
            lblTip = new System.Windows.Forms.Label();
            // Layout is suspended while the label is added and the child order is changed, then
            // resumed without an immediate layout pass.
            this.panelControl.SuspendLayout();
            this.panelControl.Controls.Add(this.lblTip);

            this.panelControl.Name = "panelControl";
            // Each SetChildIndex(…, 0) moves that control to the front, so after the four calls
            // the order is lblCommandList, lblCommandNew, lblCommandDetail, lblTip at indexes 0 to
            // 3.
            this.panelControl.Controls.SetChildIndex(this.lblTip, 0);
            this.panelControl.Controls.SetChildIndex(this.lblCommandDetail, 0);
            this.panelControl.Controls.SetChildIndex(this.lblCommandNew, 0);
            this.panelControl.Controls.SetChildIndex(this.lblCommandList, 0);
            this.leftContentPane.Name = "leftContentPane";
            this.lblTitle.Name = "lblTitle";
            this.tabControl.Name = "tabControl";
            this.tpList.Name = "tpList";
            this.tpDetail.Name = "tpDetail";
            this.lblCommandList.Name = "lblCommandList";
            this.lblCommandNew.Name = "lblCommandNew";
            this.lblCommandDetail.Name = "lblCommandDetail";
            // 
            // lblTip
            // 
            this.lblTip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTip.Location = new System.Drawing.Point(27, 2);
            this.lblTip.Name = "lblTip";
            this.lblTip.Size = new System.Drawing.Size(512, 23);
            this.lblTip.TabIndex = 0;
            // The tip points users to the panel named 整理面板, the name CompanyWorkbenchWindowContent
            // gives its view.
            this.lblTip.Text = "要查看已经收集的客户资料，请点击上方工具条上的整理面板。查看时，收集过程不会中断。";
            this.lblTip.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SearchWorkbenchWindow
            // 

            this.Name = "SearchWorkbenchWindow";
            this.panelControl.ResumeLayout(false);
        }
        /// <summary>
        /// Designer-style setup that names the base controls and sizes the left pane to 330 by 350
        /// while layout is suspended.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelControl.SuspendLayout();

            this.panelControl.Name = "panelControl";
            this.leftContentPane.Name = "leftContentPane";
            this.leftContentPane.Size = new System.Drawing.Size(330, 350);
            this.lblTitle.Name = "lblTitle";
            this.tabControl.Name = "tabControl";
            this.tpList.Name = "tpList";
            this.tpDetail.Name = "tpDetail";
            this.lblCommandList.Name = "lblCommandList";
            this.lblCommandNew.Name = "lblCommandNew";
            this.lblCommandDetail.Name = "lblCommandDetail";
            // 
            // SearchWorkbenchWindow
            // 

            this.Name = "SearchWorkbenchWindow";
            this.panelControl.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing is true and the field has been set.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
