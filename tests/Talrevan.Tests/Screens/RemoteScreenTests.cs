using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Talrevan.Business;
using Talrevan.Business.Security;
using Microsoft.ApplicationBlocks.Data;
using Talrevan.Client.ApplicationBase.Gui.Dialogs;
using Talrevan.Security;
using Talrevan.Tests.Web;
using Xunit;

namespace Talrevan.Tests.Screens
{
    /// <summary>
    /// The screens against the running server (the web tests' fixture: web host, database, client domain).
    /// </summary>
    [Collection("Database")]
    public class RemoteScreenTests : IClassFixture<WebServerFixture>
    {
        private readonly WebServerFixture server;

        public RemoteScreenTests(WebServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void LoginRefusesWrongPasswordAndSignsInTheTrialUser()
        {
            server.Run(() =>
            {
                ServiceFactory.CallerCredentials = null;
                UserSettings.Instance.IsOnline = false;
                using (LoginForm form = new LoginForm())
                {
                    form.UserName = "trial";
                    form.Password = "wrong";
                    bool signedIn = true;
                    Assert.Equal(1, Modal.Dismissing(() => signedIn = form.SignIn()));
                    Assert.False(signedIn);
                    Assert.Null(ServiceFactory.CallerCredentials);
                    Assert.False(UserSettings.Instance.IsOnline);

                    form.Password = "trial";
                    Assert.True(form.SignIn());
                    Assert.Equal("trial", ServiceFactory.CallerCredentials.Name);
                    Assert.True(UserSettings.Instance.IsOnline);
                }
            });
        }

        [Fact]
        public void LoginActivatesTheNewUserWithItsCodeOnly()
        {
            SqlHelper.ExecuteNonQuery(ConfigurationSettings.AppSettings["Talrevan.Server.Data.Sql.SqlDataAccessLogicComponent.ConnectionString"], CommandType.Text,
                "update users set isactivated = false, password = null where username = @UserName", new SqlParameter("@UserName", "newuser"));
            server.Run(() =>
            {
                ServiceFactory.CallerCredentials = null;
                using (LoginForm form = new LoginForm())
                {
                    form.Show();
                    form.UserName = "newuser";
                    form.Password = "新密码";
                    TextBox code = null;
                    foreach (Control control in form.Controls)
                        if (control is TextBox)
                            code = (TextBox)control;
                    Assert.False(code.Visible);
                    bool signedIn = true;
                    Assert.Equal(1, Modal.Dismissing(() => signedIn = form.SignIn()));
                    Assert.True(code.Visible);

                    code.Text = "ACT-0000";
                    Assert.Equal(1, Modal.Dismissing(() => signedIn = form.SignIn()));
                    Assert.False(signedIn);
                    Assert.Null(ServiceFactory.CallerCredentials);

                    code.Text = "ACT-1234";
                    Assert.True(form.SignIn());
                    Assert.Equal("newuser", ServiceFactory.CallerCredentials.Name);
                }
            });
        }

        [Fact]
        public void SmsDialogSendsThroughTheCommunicationService()
        {
            string message = "短信 " + Guid.NewGuid().ToString("N");
            server.SetData("message", message);
            server.Run(() =>
            {
                CallerCredentials credentials = new CallerCredentials();
                credentials.Name = credentials.Password = "full";
                credentials.OrganizationCode = "";
                ServiceFactory.CallerCredentials = credentials;
                using (SMSDialog dialog = new SMSDialog())
                {
                    dialog.phone = "13900000000";
                    dialog.Show();
                    Button send = null;
                    foreach (Control control in dialog.Controls)
                    {
                        if (control is TextBox && ((TextBox)control).Multiline)
                            control.Text = (string)AppDomain.CurrentDomain.GetData("message");
                        if (control is Button && control.Text == "发送")
                            send = (Button)control;
                    }
                    Assert.Equal(1, Modal.Dismissing(send.PerformClick));
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                }
            });
            WebClient gateway = new WebClient();
            gateway.Encoding = Encoding.UTF8;
            Assert.Contains("13900000000\t" + message, gateway.DownloadString("http://127.0.0.1:18081/outbox"));
        }
    }
}
