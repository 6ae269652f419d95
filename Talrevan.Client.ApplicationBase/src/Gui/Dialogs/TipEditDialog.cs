/*
 * Shows a borderless WinForms dialog that hosts an embedded browser, loading an HTML page from a
 * resource DLL beside the entry assembly under a custom title strip. With no system border, the
 * form emulates moving and sizing itself. Dragging on the title strip sends a non-client
 * button-down with the caption hit code, so Windows runs its own move loop. Mouse moves over the
 * main panel store which edge the cursor is near in the shared action field, and a later left
 * press sends the matching sizing code. WndProc also reports client hits on the form's exact left
 * column as left-edge hits, and clicking the close image disposes the form.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using Talrevan.Client.UI;
using Talrevan.Client.UI.Controls.Html;
using Talrevan.Client.UI.Controls.Miscellaneous;
using Talrevan.Client.Win32;

namespace Talrevan.Client.ApplicationBase.Gui.Dialogs
{
    public class TipEditDialog : AbstractForm
    {
        private Panel panelMain;
        private Talrevan.Client.UI.Controls.Html.WebBrowser m_browser;
        private PaneCaption panelTitle;
        private PictureBox picClose;
        private PictureBox picIcon;
        private PictureBox picBar;
        private System.ComponentModel.Container components;
        /// <summary>
        /// Each row is one scheme of three HTML colors: form background, title high gradient and
        /// title low gradient, read by SetColorSchema. Valid row indexes are 0 to 4.
        /// </summary>
        protected string[,] colorSchema = new string[,] { {"#CFE2FB","#3C6CBD","#94BAFB"},
                                                     {"#CCFFCC","#6DB05F","#C2E0BA"},
                                                     {"#FFCCCC","#E07B92","#F7BDCC"},
                                                     {"#FFFFCC","#EE9515","#F8D87E"},
                                                     {"#ffffff","#DBE5F6","#F3F7FD"}};

        public Talrevan.Client.UI.Controls.Html.WebBrowser Browser
        {
            get
            {
                return this.m_browser;
            }
        }

        /// <summary>
        /// panelMain_MouseMove sets this to "Left", "Right", "Bottom", "BottomRight" or empty.
        /// TipEditDialog_MouseDown reads it and resets it, and only those four strings start a
        /// resize.
        /// </summary>
        private string action = string.Empty;

        public TipEditDialog()
        {
            // Required designer variable.
            this.components = null;
            this.InitializeComponent();

            // This must follow InitializeComponent, which creates m_browser and leaves its Url
            // null.
            this.m_browser.Url = @"res://" + Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + Path.DirectorySeparatorChar + @"htmlResource.dll/SubmitNewDomain.htm";
            // Row 0 replaces the designer's background color, and it needs panelTitle to exist
            // already.
            SetColorSchema(0);
            this.Icon = this.ResourceService.GetIcon("Icons.16x16.Note");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The constructor sets components to null and InitializeComponent never assigns
                // it, so only base cleanup runs here.
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TipEditDialog));
            this.panelMain = new System.Windows.Forms.Panel();
            this.panelTitle = new Talrevan.Client.UI.Controls.Miscellaneous.PaneCaption();
            this.picIcon = new System.Windows.Forms.PictureBox();
            this.picClose = new System.Windows.Forms.PictureBox();
            this.picBar = new System.Windows.Forms.PictureBox();
            this.m_browser = new Talrevan.Client.UI.Controls.Html.WebBrowser();
            this.panelMain.SuspendLayout();
            this.panelTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelMain.Controls.Add(this.panelTitle);
            this.panelMain.Controls.Add(this.m_browser);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(360, 280);
            this.panelMain.TabIndex = 0;
            this.panelMain.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelMain_MouseMove);
            this.panelMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TipEditDialog_MouseDown);
            // 
            // panelTitle
            // 
            this.panelTitle.Controls.Add(this.picIcon);
            this.panelTitle.Controls.Add(this.picClose);
            this.panelTitle.Controls.Add(this.picBar);
            this.panelTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTitle.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.panelTitle.Location = new System.Drawing.Point(0, 0);
            this.panelTitle.Name = "panelTitle";
            this.panelTitle.Size = new System.Drawing.Size(358, 24);
            this.panelTitle.TabIndex = 2;
            this.panelTitle.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelTitle_MouseMove);
            // 
            // picIcon
            // 
            this.picIcon.BackColor = System.Drawing.Color.Transparent;
            this.picIcon.Image = ((System.Drawing.Image)(resources.GetObject("picIcon.Image")));
            this.picIcon.Location = new System.Drawing.Point(8, 4);
            this.picIcon.Name = "picIcon";
            this.picIcon.Size = new System.Drawing.Size(16, 16);
            this.picIcon.TabIndex = 1;
            this.picIcon.TabStop = false;
            // 
            // picClose
            // 
            this.picClose.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.picClose.BackColor = System.Drawing.Color.Transparent;
            this.picClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picClose.Image = ((System.Drawing.Image)(resources.GetObject("picClose.Image")));
            this.picClose.Location = new System.Drawing.Point(334, 6);
            this.picClose.Name = "picClose";
            this.picClose.Size = new System.Drawing.Size(12, 13);
            this.picClose.TabIndex = 0;
            this.picClose.TabStop = false;
            this.picClose.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picClose_MouseUp);
            // 
            // picBar
            // 
            this.picBar.BackColor = System.Drawing.Color.Transparent;
            this.picBar.Image = ((System.Drawing.Image)(resources.GetObject("picBar.Image")));
            this.picBar.Location = new System.Drawing.Point(25, 0);
            this.picBar.Name = "picBar";
            this.picBar.Size = new System.Drawing.Size(11, 24);
            this.picBar.TabIndex = 4;
            this.picBar.TabStop = false;
            // 
            // m_browser
            // 
            this.m_browser.AddressBar = true;
            this.m_browser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_browser.Border3D = false;
            this.m_browser.DisableBackSpace = false;
            this.m_browser.DisableCtrlF = false;
            this.m_browser.DisableCtrlN = false;
            this.m_browser.DisableCtrlP = false;
            this.m_browser.EnableHtmlDocumentEventHandling = false;
            this.m_browser.FlatScrollBar = false;
            this.m_browser.FullScreen = false;
            this.m_browser.Location = new System.Drawing.Point(7, 35);
            this.m_browser.Name = "m_browser";
            this.m_browser.Offline = false;
            this.m_browser.OpenInNewWindow = false;
            this.m_browser.Options = Talrevan.Client.UI.Controls.Html.BrowserOptions.Flat_3D_Border;
            this.m_browser.RegisterAsBrowser = false;
            this.m_browser.RegisterAsDropTarget = true;
            this.m_browser.ScrollBarsVisible = true;
            this.m_browser.ShowContextMenu = false;
            this.m_browser.ShowWebsiteInDesigner = false;
            this.m_browser.Silent = false;
            this.m_browser.Size = new System.Drawing.Size(344, 237);
            this.m_browser.TabIndex = 3;
            this.m_browser.TheaterMode = false;
            this.m_browser.Url = null;
            this.m_browser.XPThemed = true;
            // 
            // TipEditDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(207)), ((System.Byte)(226)), ((System.Byte)(251)));
            this.ClientSize = new System.Drawing.Size(360, 280);
            this.ControlBox = false;
            this.Controls.Add(this.panelMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TipEditDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.panelMain.ResumeLayout(false);
            this.panelTitle.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #region 窗口消息处理函数
        /// <summary>
        /// 环绕窗体的消息处理函数
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            const int WM_NCHITTEST = 0x0084;

            switch (m.Msg)
            {
                case WM_NCHITTEST:
                    {
                        // Default processing computes the hit result first, so only plain HTCLIENT
                        // results get overridden below.
                        base.WndProc(ref m);

                        // 1 is HTCLIENT. LParam holds the cursor in screen coordinates, x in the
                        // low word and y in the high word, and x is taken without sign extension;
                        // both are made relative to the form.
                        if ((int)m.Result == 0x01)
                        {
                            Int32 lp = (Int32)m.LParam;
                            Int32 x = (lp & 0xFFFF) - this.Left;
                            // For example, with the form at Left=120 and Top=100, a cursor at
                            // screen (120, 300) gives x=0 and y=200, which becomes HTLEFT.
                            Int32 y = (lp >> 16) - this.Top;
                            // Only the exact leftmost column counts, and rows at y equal to 0 or
                            // to the form height are excluded.
                            if (x == 0 && (y != 0 && y != base.Height))
                            {
                                m.Result = (IntPtr)(int)User32.CommandFromWM_NCLBUTTONDOWNParam.HTLEFT;
                            }
                        }
                    }
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }
        #endregion

        #region 辅助函数


        /// <summary>
        /// colorIndex is a byte, so it is never negative, but values above 4 make the array access
        /// throw IndexOutOfRangeException.
        /// </summary>
        private void SetColorSchema(byte colorIndex)
        {
            this.BackColor = ColorTranslator.FromHtml(colorSchema[colorIndex, 0]);
            this.panelTitle.InactiveGradientHighColor = ColorTranslator.FromHtml(colorSchema[colorIndex, 1]);
            this.panelTitle.InactiveGradientLowColor = ColorTranslator.FromHtml(colorSchema[colorIndex, 2]);
        }
        #endregion

        #region 事件响应函数
        private void panelTitle_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Capture is released so the NCLBUTTONDOWN below can make Windows start its own
                // move loop, as if the title bar had been pressed.
                User32.ReleaseCapture();

                Int32 wparam = e.X;
                // The point is packed as y in the high word and x in the low word, using
                // panelTitle-relative coordinates; for example (10, 5) becomes 0x0005000A.
                Int32 lparam = e.Y << 16;

                User32.SendMessage(this.Handle, (int)User32.WindowsMessage.NCLBUTTONDOWN, (int)User32.CommandFromWM_NCLBUTTONDOWNParam.HTCAPTION, wparam + lparam);
            }
        }

        /// <summary>
        /// This works like panelTitle_MouseMove, except that it passes the bottom-right sizing code
        /// as the hit value.
        /// </summary>
        private void picResize_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                User32.ReleaseCapture();

                Int32 wparam = e.X;
                Int32 lparam = e.Y << 16;

                User32.SendMessage(this.Handle, (int)User32.WindowsMessage.NCLBUTTONDOWN, (int)User32.CommandFromWM_NCLBUTTONDOWNParam.SC_SIZEBOTTOMRIGHT, wparam + lparam);
            }
        }

        private void TipEditDialog_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                switch (action)
                {
                    case "Left":
                        {
                            User32.ReleaseCapture();
                            User32.SendMessage(this.Handle, (int)User32.WindowsMessage.NCLBUTTONDOWN, (int)User32.CommandFromWM_NCLBUTTONDOWNParam.HTLEFT, 0);
                            // Clearing the action means another press does nothing until a new
                            // mouse move over panelMain sets it again.
                            action = string.Empty;
                        }
                        break;
                    case "Right":
                        {
                            User32.ReleaseCapture();
                            User32.SendMessage(this.Handle, (int)User32.WindowsMessage.NCLBUTTONDOWN, (int)User32.CommandFromWM_NCLBUTTONDOWNParam.HTRIGHT, 0);
                            action = string.Empty;
                        }
                        break;
                    case "Bottom":
                        {
                            User32.ReleaseCapture();
                            User32.SendMessage(this.Handle, (int)User32.WindowsMessage.NCLBUTTONDOWN, (int)User32.CommandFromWM_NCLBUTTONDOWNParam.HTBOTTOM, 0);
                            action = string.Empty;
                        }
                        break;
                    case "BottomRight":
                        {
                            User32.ReleaseCapture();
                            User32.SendMessage(this.Handle, (int)User32.WindowsMessage.NCLBUTTONDOWN, (int)User32.CommandFromWM_NCLBUTTONDOWNParam.SC_SIZEBOTTOMRIGHT, 0);
                            action = string.Empty;
                        }
                        break;
                }
            }
        }
        private void panelMain_MouseMove(object sender, MouseEventArgs e)
        {
            // The cursor is converted to form client coordinates rather than using e, which is
            // relative to the panel.
            Point pt = this.PointToClient(Control.MousePosition);

            // Branch order matters: the right strip stops 10 pixels above the bottom and the
            // bottom strip stops 10 pixels short of the right edge, so the corner reaches
            // BottomRight. For example, at 360x280 the point (355, 275) fails Right (Y is not
            // below 270) and fails Bottom (X is not below 350), then matches BottomRight.
            if (pt.X < 5 && pt.Y > this.panelTitle.Height)
            {
                this.Cursor = Cursors.SizeWE;
                action = "Left";
            }
            else if (pt.X > this.Width - 5 && pt.Y < this.Height - 10 && pt.Y > this.panelTitle.Height)
            {
                this.Cursor = Cursors.SizeWE;
                action = "Right";
            }
            else if (pt.Y > this.Height - 5 && pt.X < this.Width - 10)
            {
                this.Cursor = Cursors.SizeNS;
                action = "Bottom";
            }
            else if (pt.X > this.Width - 10 && pt.Y > this.Height - 10)
            {
                this.Cursor = Cursors.SizeNWSE;
                action = "BottomRight";
            }
            else
            {
                // Any other point clears the action, so a press there does not resize.
                this.Cursor = Cursors.Default;
                action = string.Empty;
            }
        }

        private void picClose_MouseUp(object sender, MouseEventArgs e)
        {
            // Disposing the form closes it and frees its controls through base.Dispose.
            this.Dispose();
        }

        #endregion
    }
}
