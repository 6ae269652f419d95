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
            Label lblMyPhone = new Label();
            lblMyPhone.Text = "本机号码：";
            lblMyPhone.Location = new Point(10, 14);
            lblMyPhone.Size = new Size(70, 21);
            txtMyPhone.Location = new Point(85, 12);
            txtMyPhone.Size = new Size(200, 21);
            Label lblPhone = new Label();
            lblPhone.Text = "对方号码：";
            lblPhone.Location = new Point(10, 44);
            lblPhone.Size = new Size(70, 21);
            txtPhone.Location = new Point(85, 42);
            txtPhone.Size = new Size(200, 21);
            Button btnCall = new Button();
            btnCall.Text = "拨打";
            btnCall.Location = new Point(129, 78);
            btnCall.Click += new EventHandler(btnCall_Click);
            Button btnCancel = new Button();
            btnCancel.Text = "取消";
            btnCancel.Location = new Point(210, 78);
            btnCancel.DialogResult = DialogResult.Cancel;
            this.Controls.AddRange(new Control[] { lblMyPhone, txtMyPhone, lblPhone, txtPhone, btnCall, btnCancel });
            this.CancelButton = btnCancel;
            this.ClientSize = new Size(300, 115);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "拨打电话";
            this.Load += delegate { txtPhone.Text = phone; };
        }

        private void btnCall_Click(object sender, EventArgs e)
        {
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
                MessageBox.Show(this, "呼叫失败：" + ex.Message);
                return;
            }
            MessageBox.Show(this, "已发出呼叫，请注意接听本机电话。");
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
