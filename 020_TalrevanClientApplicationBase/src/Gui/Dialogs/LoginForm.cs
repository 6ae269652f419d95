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
    /// 登录窗体：通过服务器的身份验证服务登录，成功后设置调用者凭据和用户设置。
    /// </summary>
    public class LoginForm : AbstractForm
    {
        private Label lblUserName;
        private Label lblPassword;
        private Label lblServer;
        private Label lblActivateCode;
        private TextBox txtUserName;
        private TextBox txtPassword;
        private TextBox txtServer;
        private TextBox txtActivateCode;
        private Button btnOK;
        private Button btnCancel;

        public LoginForm()
        {
            InitializeComponent();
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
            string organizationCode = ConfigurationSettings.AppSettings["Talrevan.Client.OrganizationCode"] ?? string.Empty;
            CallerCredentials credentials = new CallerCredentials();
            credentials.Name = name;
            credentials.Password = password;
            credentials.OrganizationCode = organizationCode;
            UserSettings.Instance.Server = txtServer.Text.Trim().TrimEnd('/');
            ServiceFactory.CallerCredentials = credentials;
            try
            {
                if (txtActivateCode.Visible && txtActivateCode.Text.Trim().Length > 0)
                {
                    ServiceInterfaces.Authentication.Activate(name, password, txtActivateCode.Text.Trim());
                }
                AuthenticationData data = ServiceInterfaces.Authentication.AuthenticateUser(name, password, organizationCode);
                if (data == null || data.Tables[0].Rows.Count == 0)
                {
                    throw new UnauthorizedAccessException("用户名或密码错误！");
                }
                if (!ServiceInterfaces.Authentication.GetActivateStatus(name))
                {
                    lblActivateCode.Visible = txtActivateCode.Visible = true;
                    throw new UnauthorizedAccessException("该帐号尚未激活，请输入激活码后重新登录！");
                }
                ServiceInterfaces.Authentication.UpdateSignInCounter();
            }
            catch (Exception ex)
            {
                ServiceFactory.CallerCredentials = null;
                MessageBox.Show(this, "登录失败：" + ex.Message, "登录", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            UserSettings.Instance.IsOnline = true;
            return true;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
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

        private void InitializeComponent()
        {
            this.lblUserName = new Label();
            this.lblPassword = new Label();
            this.lblServer = new Label();
            this.lblActivateCode = new Label();
            this.txtUserName = new TextBox();
            this.txtPassword = new TextBox();
            this.txtServer = new TextBox();
            this.txtActivateCode = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();

            this.lblUserName.Text = "用户名：";
            this.lblUserName.Location = new Point(20, 20);
            this.lblUserName.Size = new Size(70, 21);
            this.lblUserName.TextAlign = ContentAlignment.MiddleRight;
            this.txtUserName.Location = new Point(95, 20);
            this.txtUserName.Size = new Size(200, 21);

            this.lblPassword.Text = "密码：";
            this.lblPassword.Location = new Point(20, 50);
            this.lblPassword.Size = new Size(70, 21);
            this.lblPassword.TextAlign = ContentAlignment.MiddleRight;
            this.txtPassword.Location = new Point(95, 50);
            this.txtPassword.Size = new Size(200, 21);
            this.txtPassword.PasswordChar = '*';

            this.lblServer.Text = "服务器：";
            this.lblServer.Location = new Point(20, 80);
            this.lblServer.Size = new Size(70, 21);
            this.lblServer.TextAlign = ContentAlignment.MiddleRight;
            this.txtServer.Location = new Point(95, 80);
            this.txtServer.Size = new Size(200, 21);

            this.lblActivateCode.Text = "激活码：";
            this.lblActivateCode.Location = new Point(20, 110);
            this.lblActivateCode.Size = new Size(70, 21);
            this.lblActivateCode.TextAlign = ContentAlignment.MiddleRight;
            this.lblActivateCode.Visible = false;
            this.txtActivateCode.Location = new Point(95, 110);
            this.txtActivateCode.Size = new Size(200, 21);
            this.txtActivateCode.Visible = false;

            this.btnOK.Text = "登录";
            this.btnOK.Location = new Point(139, 145);
            this.btnOK.Size = new Size(75, 25);
            this.btnOK.Click += new EventHandler(btnOK_Click);
            this.btnCancel.Text = "取消";
            this.btnCancel.Location = new Point(220, 145);
            this.btnCancel.Size = new Size(75, 25);
            this.btnCancel.DialogResult = DialogResult.Cancel;

            this.Controls.AddRange(new Control[] { lblUserName, txtUserName, lblPassword, txtPassword, lblServer, txtServer, lblActivateCode, txtActivateCode, btnOK, btnCancel });
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(320, 185);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "登录";
        }
    }
}
