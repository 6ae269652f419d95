using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using Talrevan.Business;
using Talrevan.Business.Security;
using Talrevan.Business.Configuration.Entities;
using Talrevan.Security;
using Talrevan.Client.UI;

namespace Talrevan.Client.ApplicationBase.Gui.Dialogs
{
    /// <summary>
    /// 登录窗体：通过服务器的身份验证服务登录，成功后设置调用者凭据和用户设置，并同步用户的网站。
    /// </summary>
    public class LoginForm : AbstractForm
    {
        private Label lblActivateCode;
        private TextBox txtUserName = new TextBox();
        private TextBox txtPassword = new TextBox();
        private TextBox txtServer = new TextBox();
        private TextBox txtActivateCode = new TextBox();

        public LoginForm()
        {
            InitializeComponent();
            // Prefilled from the saved settings.
            this.txtServer.Text = UserSettings.Instance.Server;
        }

        public string UserName
        {
            get { return txtUserName.Text; }
            set { txtUserName.Text = value; }
        }

        public string Password
        {
            get { return txtPassword.Text; }
            set { txtPassword.Text = value; }
        }

        /// <summary>
        /// 登录；失败时显示服务器的回答并返回false。
        /// </summary>
        public bool SignIn()
        {
            string name = txtUserName.Text.Trim();
            string password = txtPassword.Text;
            // A missing key sends an empty organization code.
            string organizationCode = ConfigurationSettings.AppSettings["Talrevan.Client.OrganizationCode"] ?? string.Empty;
            CallerCredentials credentials = new CallerCredentials();
            credentials.Name = name;
            credentials.Password = password;
            credentials.OrganizationCode = organizationCode;
            // Stored before any service call, so the calls below use the server typed here.
            // Trailing '/' characters are removed first.
            UserSettings.Instance.Server = txtServer.Text.Trim().TrimEnd('/');
            // Set before the calls so they authenticate with the typed name. The catch clears
            // them, so a failed login leaves no credentials.
            ServiceFactory.CallerCredentials = credentials;
            try
            {
                // An account not yet activated is activated with the code and the password typed, then signed in.
                if (!ServiceInterfaces.Authentication.GetActivateStatus(name))
                {
                    // Revealed the first time an unactivated account is seen, and it stays
                    // visible.
                    lblActivateCode.Visible = txtActivateCode.Visible = true;
                    if (txtActivateCode.Text.Trim().Length == 0)
                        throw new UnauthorizedAccessException("该帐号尚未激活，请输入激活码后重新登录！");
                    ServiceInterfaces.Authentication.Activate(name, password, txtActivateCode.Text.Trim());
                }
                AuthenticationData data = ServiceInterfaces.Authentication.AuthenticateUser(name, password, organizationCode);
                // Null data and an empty first table both count as wrong credentials.
                if (data == null || data.Tables[0].Rows.Count == 0)
                {
                    throw new UnauthorizedAccessException("用户名或密码错误！");
                }
                // Counted only after authentication succeeded.
                ServiceInterfaces.Authentication.UpdateSignInCounter();
                // The user's sites fill the source lists of the views opened next.
                UserSettings.Instance.IsOnline = true;
                TargetWebDataCacher.Instance.Synchronize();
            }
            catch (Exception ex)
            {
                // Any failure, including one from Synchronize after authentication, clears the
                // credentials and returns false.
                ServiceFactory.CallerCredentials = null;
                MessageBox.Show(this, "登录失败：" + ex.Message, "登录", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // An empty user name is caught here without calling the server; an empty password is
            // passed on.
            if (txtUserName.Text.Trim().Length == 0)
            {
                MessageBox.Show(this, "请输入用户名！", "登录");
                txtUserName.Focus();
                return;
            }
            if (SignIn())
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// The last two settings override the defaults Finish sets, so the form shows in the
        /// taskbar and centres on screen.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtPassword.PasswordChar = '*';
            DialogLayout.AddRow(this, "用户名：", txtUserName, 20);
            DialogLayout.AddRow(this, "密码：", txtPassword, 50);
            DialogLayout.AddRow(this, "服务器：", txtServer, 80);
            this.lblActivateCode = DialogLayout.AddRow(this, "激活码：", txtActivateCode, 110);
            this.lblActivateCode.Visible = this.txtActivateCode.Visible = false;
            DialogLayout.AddButton(this, "登录", 149, 145, new EventHandler(btnOK_Click));
            DialogLayout.AddButton(this, "取消", 230, 145, null);
            DialogLayout.Finish(this, 320, 185, "登录");
            this.ShowInTaskbar = true;
            this.StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
