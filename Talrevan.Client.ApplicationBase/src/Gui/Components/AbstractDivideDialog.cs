using System;
using System.Drawing;
using System.Windows.Forms;
using Talrevan.Client.UI;

namespace Talrevan.Client.ApplicationBase.Gui.Components
{
    /// <summary>
    /// 上下分隔的对话框：上方为图片、粗体标题和提示，中间为内容面板，下方为按钮面板。
    /// </summary>
    public class AbstractDivideDialog : AbstractForm
    {
        protected System.Windows.Forms.Panel topPanel;
        protected System.Windows.Forms.Panel bottomPanel;
        protected System.Windows.Forms.Panel contentPanel;
        protected PictureBox pictureBox1;
        protected Label lblBoldText;
        protected Label lblTips;

        public AbstractDivideDialog()
        {
            this.topPanel = new System.Windows.Forms.Panel();
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.pictureBox1 = new PictureBox();
            this.lblBoldText = new Label();
            this.lblTips = new Label();

            this.topPanel.BackColor = Color.White;
            this.topPanel.Dock = DockStyle.Top;
            this.topPanel.Height = 72;
            this.topPanel.Controls.Add(this.pictureBox1);
            this.topPanel.Controls.Add(this.lblBoldText);
            this.topPanel.Controls.Add(this.lblTips);

            this.pictureBox1.Dock = DockStyle.Right;
            this.pictureBox1.Width = 72;
            this.pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;

            // The bold font is derived from the form's font as it is at construction time.
            this.lblBoldText.Font = new Font(this.Font, FontStyle.Bold);
            this.lblBoldText.Location = new Point(16, 10);
            this.lblBoldText.Size = new Size(400, 20);

            this.lblTips.Location = new Point(32, 34);
            this.lblTips.Size = new Size(400, 30);

            this.bottomPanel.Dock = DockStyle.Bottom;
            this.bottomPanel.Height = 44;
            this.contentPanel.Dock = DockStyle.Fill;

            // Docked controls are laid out from the last one added to the first. topPanel and
            // bottomPanel take their edges first, and contentPanel fills what remains.
            this.Controls.Add(this.contentPanel);
            this.Controls.Add(this.bottomPanel);
            this.Controls.Add(this.topPanel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            // The dialog is centred on its owner and cannot be resized, maximised or minimised.
            this.StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// 标题区图片的资源名
        /// </summary>
        public string Image
        {
            // The value is a resource name passed to ResourceService, not a file path. There is no
            // getter.
            set { this.pictureBox1.Image = ResourceService.GetBitmap(value); }
        }

        public string BoldText
        {
            set { this.lblBoldText.Text = value; }
        }
    }
}
