using System;
using System.Drawing;
using System.Windows.Forms;
using Talrevan.Client.UI.Controls.Label;
using Talrevan.Client.UI.Controls.Tab;

namespace Talrevan.Client.UI.Controls.WorkingDesk
{
    /// <summary>
    /// A work desk split in two: on the left a titled pane with the brief content, on the right a
    /// command bar over two pages, the list and the detail, which the "list" and "detail" command
    /// labels switch between.
    /// </summary>
    public class SplitterDesk : UserControl
    {
        protected Panel panelControl;
        protected Panel leftContentPane;
        protected System.Windows.Forms.Label lblTitle;
        protected System.Windows.Forms.Splitter splitter;
        protected ShadowTabControl tabControl;
        protected ShadowTabPage tpList;
        protected ShadowTabPage tpDetail;
        protected CommandLabel lblCommandList;
        protected CommandLabel lblCommandNew;
        protected CommandLabel lblCommandDetail;
        private Control briefContentControl;

        public SplitterDesk()
        {
            panelControl = new Panel();
            leftContentPane = new Panel();
            lblTitle = new System.Windows.Forms.Label();
            splitter = new System.Windows.Forms.Splitter();
            tabControl = new ShadowTabControl();
            tpList = new ShadowTabPage();
            tpDetail = new ShadowTabPage();
            lblCommandList = new CommandLabel();
            lblCommandNew = new CommandLabel();
            lblCommandDetail = new CommandLabel();

            lblTitle.Dock = DockStyle.Top;
            lblTitle.Height = 24;
            lblTitle.TextAlign = ContentAlignment.MiddleLeft;
            // The bold font is derived from the desk's Font at construction, so a later Font
            // change does not reach the title.
            lblTitle.Font = new Font(Font, FontStyle.Bold);
            leftContentPane.Dock = DockStyle.Left;
            leftContentPane.Width = 330;
            leftContentPane.Controls.Add(lblTitle);
            splitter.Dock = DockStyle.Left;

            panelControl.Dock = DockStyle.Top;
            panelControl.Height = 27;
            CommandLabel[] labels = { lblCommandList, lblCommandNew, lblCommandDetail };
            string[] texts = { "列表", "新建", "详细" };
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].Text = texts[i];
                labels[i].TextAlign = ContentAlignment.MiddleCenter;
                labels[i].Size = new Size(48, 23);
                // Right-docked controls are placed from the last added, so the labels read List,
                // New, Detail from left to right.
                labels[i].Dock = DockStyle.Right;
                panelControl.Controls.Add(labels[i]);
            }
            lblCommandList.Click += delegate { tpList.Selected = true; };
            lblCommandDetail.Click += delegate { tpDetail.Selected = true; };

            tabControl.PositionTop = false;
            // The tabs are never shown, so the command labels are the only way to switch pages.
            tabControl.HideTabsMode = Talrevan.Client.UI.MagicLibrary.Controls.TabControl.HideTabsModes.HideAlways;
            tabControl.Dock = DockStyle.Fill;
            tpList.Title = "列表";
            tpDetail.Title = "详细";
            tabControl.TabPages.AddRange(new Talrevan.Client.UI.MagicLibrary.Controls.TabPage[] { tpList, tpDetail });
            // This keeps the label highlight on the selected page however the selection changed.
            tabControl.SelectionChanged += delegate
            {
                lblCommandList.Selected = tpList.Selected;
                lblCommandDetail.Selected = tpDetail.Selected;
            };

            // Docking is laid out from the last added control, so the left pane takes the left
            // edge first. The splitter sits to its right, the command bar tops the rest and the
            // tab control fills what remains.
            Controls.AddRange(new Control[] { tabControl, panelControl, splitter, leftContentPane });
            Size = new Size(800, 500);
        }

        public string Title
        {
            set { lblTitle.Text = value; }
        }

        public Control ListControl
        {
            get { return tpList.Control; }
            set { tpList.Control = value; }
        }

        public Control DetailContentControl
        {
            get { return tpDetail.Control; }
            set { tpDetail.Control = value; }
        }

        public Control BriefContentControl
        {
            get { return briefContentControl; }
            set
            {
                // The old control is only removed, not disposed, so its owner still has to dispose
                // it.
                if (briefContentControl != null)
                    leftContentPane.Controls.Remove(briefContentControl);
                briefContentControl = value;
                if (value != null)
                {
                    value.Dock = DockStyle.Fill;
                    leftContentPane.Controls.Add(value);
                    // Front-most controls are docked last, so Fill takes only the space below the
                    // top-docked title.
                    value.BringToFront();
                }
            }
        }
    }
}
