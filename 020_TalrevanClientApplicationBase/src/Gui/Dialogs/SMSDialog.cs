using System;
using System.Drawing;
using System.Windows.Forms;
using Talrevan.Business;
using Talrevan.Client.UI;

namespace Talrevan.Client.ApplicationBase.Gui.Dialogs
{
    /// <summary>
    /// 通过服务器的通信服务向客户的手机发送短信
    /// </summary>
    public class SMSDialog : AbstractForm
    {
        /// <summary>
        /// 接收短信的手机号码
        /// </summary>
        public string phone = string.Empty;
        private TextBox txtPhone = new TextBox();
        private TextBox txtMessage = new TextBox();

        public SMSDialog()
        {
            Label lblPhone = new Label();
            lblPhone.Text = "手机号码：";
            lblPhone.Location = new Point(10, 14);
            lblPhone.Size = new Size(70, 21);
            txtPhone.Location = new Point(85, 12);
            txtPhone.Size = new Size(200, 21);
            txtMessage.Multiline = true;
            txtMessage.MaxLength = 70;
            txtMessage.Location = new Point(10, 42);
            txtMessage.Size = new Size(275, 90);
            Button btnSend = new Button();
            btnSend.Text = "发送";
            btnSend.Location = new Point(129, 142);
            btnSend.Click += new EventHandler(btnSend_Click);
            Button btnCancel = new Button();
            btnCancel.Text = "取消";
            btnCancel.Location = new Point(210, 142);
            btnCancel.DialogResult = DialogResult.Cancel;
            this.Controls.AddRange(new Control[] { lblPhone, txtPhone, txtMessage, btnSend, btnCancel });
            this.CancelButton = btnCancel;
            this.ClientSize = new Size(300, 180);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "发送短信";
            this.Load += delegate { txtPhone.Text = phone; };
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            if (txtPhone.Text.Trim().Length == 0 || txtMessage.Text.Trim().Length == 0)
            {
                MessageBox.Show(this, "请输入手机号码和短信内容！");
                return;
            }
            try
            {
                ServiceInterfaces.Communication.SendSMS(txtPhone.Text.Trim(), txtMessage.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "短信发送失败：" + ex.Message);
                return;
            }
            MessageBox.Show(this, "短信已发送。");
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
