using System;
using System.Drawing;
using System.Windows.Forms;
using Talrevan.Business;
using Talrevan.Security;
using Talrevan.Client.UI;

namespace Talrevan.Client.ApplicationBase.Gui.Dialogs
{
    /// <summary>
    /// 修改当前用户在服务器上的密码
    /// </summary>
    public class ChangePasswordDialog : AbstractForm
    {
        private TextBox txtOldPassword = new TextBox();
        private TextBox txtNewPassword = new TextBox();
        private TextBox txtConfirm = new TextBox();

        public ChangePasswordDialog()
        {
            string[] captions = { "原密码：", "新密码：", "确认新密码：" };
            TextBox[] boxes = { txtOldPassword, txtNewPassword, txtConfirm };
            for (int i = 0; i < boxes.Length; i++)
            {
                boxes[i].PasswordChar = '*';
                // Rows start at y 20 and are 30 pixels apart: 20, 50, 80.
                DialogLayout.AddRow(this, captions[i], boxes[i], 20 + i * 30);
            }
            DialogLayout.AddButton(this, "确定", 149, 115, new EventHandler(btnOK_Click));
            DialogLayout.AddButton(this, "取消", 230, 115, null);
            DialogLayout.Finish(this, 320, 155, "修改密码");
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            CallerCredentials credentials = ServiceFactory.CallerCredentials;
            // The old password is compared with the one held in the current credentials. Without
            // credentials it counts as wrong.
            if (credentials == null || credentials.Password != txtOldPassword.Text)
            {
                MessageBox.Show(this, "原密码不正确！");
                return;
            }
            // An empty new password is rejected with the same message as a mismatch.
            if (txtNewPassword.Text.Length == 0 || txtNewPassword.Text != txtConfirm.Text)
            {
                MessageBox.Show(this, "两次输入的新密码不一致！");
                return;
            }
            try
            {
                // A false result or an exception leaves the stored credentials unchanged and the
                // dialog open.
                if (!ServiceInterfaces.Authentication.ChangePassword(txtNewPassword.Text))
                {
                    MessageBox.Show(this, "密码修改失败！");
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "密码修改失败：" + ex.Message);
                return;
            }
            // Updated only after the server accepted the change, so the credentials used for later
            // calls carry the new password.
            credentials.Password = txtNewPassword.Text;
            ServiceFactory.CallerCredentials = credentials;
            MessageBox.Show(this, "密码已修改。");
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
