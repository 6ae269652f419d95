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
            txtMessage.Multiline = true;
            // Typing stops at 70 characters. The message is sent untrimmed, so its spaces count
            // toward that limit.
            txtMessage.MaxLength = 70;
            txtMessage.Size = new Size(200, 90);
            DialogLayout.AddRow(this, "手机号码：", txtPhone, 12);
            DialogLayout.AddRow(this, "短信内容：", txtMessage, 42);
            DialogLayout.AddButton(this, "发送", 149, 142, new EventHandler(btnSend_Click));
            DialogLayout.AddButton(this, "取消", 230, 142, null);
            DialogLayout.Finish(this, 320, 180, "发送短信");
            // The public phone field is copied into the box on Load, so set it before showing the
            // dialog.
            this.Load += delegate { txtPhone.Text = phone; };
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            // Whitespace-only input counts as empty. The number is sent trimmed.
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
                // On failure the dialog stays open with its text kept, so the user can retry.
                MessageBox.Show(this, "短信发送失败：" + ex.Message);
                return;
            }
            MessageBox.Show(this, "短信已发送。");
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
