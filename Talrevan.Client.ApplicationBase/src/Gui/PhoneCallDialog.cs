using System;
using System.Drawing;
using System.Windows.Forms;
using Talrevan.Business;
using Talrevan.Client.UI;

namespace Talrevan.Client.ApplicationBase.Gui
{
    /// <summary>
    /// 通过服务器的通信服务接通本机电话与客户电话
    /// </summary>
    public class PhoneCallDialog : AbstractForm
    {
        /// <summary>
        /// 要拨打的客户电话号码
        /// </summary>
        public string phone = string.Empty;
        private TextBox txtMyPhone = new TextBox();
        private TextBox txtPhone = new TextBox();

        public PhoneCallDialog()
        {
            DialogLayout.AddRow(this, "本机号码：", txtMyPhone, 12);
            DialogLayout.AddRow(this, "对方号码：", txtPhone, 42);
            DialogLayout.AddButton(this, "拨打", 149, 78, new EventHandler(btnCall_Click));
            DialogLayout.AddButton(this, "取消", 230, 78, null);
            DialogLayout.Finish(this, 320, 115, "拨打电话");
            // The phone field is copied in on Load, so set it before showing the dialog. The local
            // number always starts empty.
            this.Load += delegate { txtPhone.Text = phone; };
        }

        private void btnCall_Click(object sender, EventArgs e)
        {
            // Both numbers are required and both are sent trimmed. Whitespace-only input counts as
            // empty.
            if (txtMyPhone.Text.Trim().Length == 0 || txtPhone.Text.Trim().Length == 0)
            {
                MessageBox.Show(this, "请输入本机号码和对方号码！");
                return;
            }
            try
            {
                ServiceInterfaces.Communication.PhoneCall(txtMyPhone.Text.Trim(), txtPhone.Text.Trim());
            }
            catch (Exception ex)
            {
                // On failure the dialog stays open with both numbers kept for another try.
                MessageBox.Show(this, "呼叫失败：" + ex.Message);
                return;
            }
            MessageBox.Show(this, "已发出呼叫，请注意接听本机电话。");
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
