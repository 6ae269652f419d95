using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Talrevan.Business;
using Talrevan.Business.Security;
using Microsoft.ApplicationBlocks.Data;
using Talrevan.Client.ApplicationBase.Gui.Controls.Panel;
using Talrevan.Client.ApplicationBase.Gui.Dialogs;
using Talrevan.Client.Base.Gui;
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
            // server.Run executes the body in the client domain the fixture hosts, so the static
            // credentials and settings touched here are that domain's.
            server.Run(() =>
            {
                // Start signed out and offline, so the refusal below can be seen to leave both
                // unchanged.
                ServiceFactory.CallerCredentials = null;
                UserSettings.Instance.IsOnline = false;
                using (LoginForm form = new LoginForm())
                {
                    form.UserName = "trial";
                    form.Password = "wrong";
                    // Starts true, so the assertion that it is false proves SignIn returned false
                    // rather than never assigning it.
                    bool signedIn = true;
                    // The wrong password must raise exactly one dialog, which Dismissing closes
                    // and counts.
                    Assert.Equal(1, Modal.Dismissing(() => signedIn = form.SignIn()));
                    Assert.False(signedIn);
                    Assert.Null(ServiceFactory.CallerCredentials);
                    Assert.False(UserSettings.Instance.IsOnline);

                    form.Password = "trial";
                    // Same form, right password: the earlier refusal must not stop a second
                    // attempt from signing in.
                    Assert.True(form.SignIn());
                    Assert.Equal("trial", ServiceFactory.CallerCredentials.Name);
                    Assert.True(UserSettings.Instance.IsOnline);
                }
            });
        }

        [Fact]
        public void LoginActivatesTheNewUserWithItsCodeOnly()
        {
            // newuser stays not activated before and after, as the other tests take it.
            Action reset = () => SqlHelper.ExecuteNonQuery(ConfigurationSettings.AppSettings["Talrevan.Server.Data.Sql.SqlDataAccessLogicComponent.ConnectionString"],
                CommandType.Text, "update users set isactivated = false, password = null where username = @UserName", new SqlParameter("@UserName", "newuser"));
            // Run before the body as well, so a run that stopped midway cannot leave newuser
            // activated for this one.
            reset();
            server.Run(() =>
            {
                ServiceFactory.CallerCredentials = null;
                using (LoginForm form = new LoginForm())
                {
                    // Shown because a control's Visible reads false while its form is hidden,
                    // which would make the code box checks meaningless.
                    form.Show();
                    TextBox code = null;
                    // The last TextBox among the form's direct children is taken as the activation
                    // code box, so this relies on the form's control order.
                    foreach (Control control in form.Controls)
                        if (control is TextBox)
                            code = (TextBox)control;
                    // A name that doesn't exist is refused like a wrong password, with no code asked.
                    form.UserName = "trialx";
                    form.Password = "trial";
                    bool signedIn = true;
                    Assert.Equal(1, Modal.Dismissing(() => signedIn = form.SignIn()));
                    Assert.False(signedIn);
                    Assert.False(code.Visible);

                    form.UserName = "newuser";
                    // A not yet activated user's first sign-in only reveals the code box and does
                    // not sign in.
                    form.Password = "新密码";
                    Assert.Equal(1, Modal.Dismissing(() => signedIn = form.SignIn()));
                    Assert.True(code.Visible);

                    // A wrong code is refused with one message and sets no credentials.
                    code.Text = "ACT-0000";
                    Assert.Equal(1, Modal.Dismissing(() => signedIn = form.SignIn()));
                    Assert.False(signedIn);
                    Assert.Null(ServiceFactory.CallerCredentials);

                    code.Text = "ACT-1234";
                    Assert.True(form.SignIn());
                    Assert.Equal("newuser", ServiceFactory.CallerCredentials.Name);
                }
            });
            reset();
        }

        [Fact]
        public void SearchPanelsShowTheirFailuresOnTheWindowsThread()
        {
            server.Run(() =>
            {
                CallerCredentials credentials = new CallerCredentials();
                // Credentials are set directly, bypassing the login form.
                credentials.Name = credentials.Password = "trial";
                credentials.OrganizationCode = "";
                ServiceFactory.CallerCredentials = credentials;
                int count = 0;
                // A keyword ending in a bare "or" reaches the database as a syntax error; the
                // panels below use the same keyword to provoke a database failure.
                Assert.Contains("syntax error", Assert.Throws<SqlException>(() => ServiceInterfaces.Authentication.GetCompanys("Keyword=电子 or&PageIndex=0", ref count)).Message);
                // The client's own start, its sign-in dismissed: its services, and its program as the entry
                // assembly, beside which the panels read their pages.
                Modal.Dismissing(() => AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Talrevan.Client.StartUp.exe")));
            });
            // A body of its own: Mono makes the result list the query reports to as it compiles the body naming it.
            server.Run(() =>
            {
                // Left by the client start in the previous body, which shows both bodies run in
                // the same domain.
                Assert.NotNull(SearchListPanel.Instance);
                using (Form form = new Form())
                using (OneKeyPanel panel = new OneKeyPanel())
                {
                    form.Controls.Add(panel);
                    panel.Controls.Find("txtKeyword", true)[0].Text = "电子 or";
                    Control start = panel.Controls.Find("btnQuery", true)[0];
                    List<string> captions = new List<string>();
                    // The query its start button runs on a worker thread shows its message on this window's thread.
                    Modal.Dismissing(() =>
                    {
                        form.Show();  // shown after the modal runs' drain (Modal), which leaves the forms shown before it disabled
                        // OnClick is protected, so it is invoked by reflection to run the button's
                        // handler as a click would.
                        typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(start, new object[] { EventArgs.Empty });
                        // Read after the click, since the click is what starts the worker.
                        Thread query = (Thread)typeof(OneKeyPanel).GetField("queryThread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel);
                        // Messages are pumped while the worker lives, so a message it marshals to
                        // this thread can be shown and dismissed; 60 seconds bounds a hung query.
                        for (DateTime end = DateTime.Now.AddSeconds(60); query.IsAlive && DateTime.Now < end; )
                            Application.DoEvents();
                    }, dialog => captions.Add(dialog.Text + (dialog.InvokeRequired ? " on another thread" : "")));
                    // A dialog built off this window's thread gets the " on another thread" suffix
                    // and would fail this equality.
                    Assert.Equal(new[] { "查询出错" }, captions);
                    Assert.True(start.Enabled);

                    // A failure other than the database's (no server reached) is shown too, here on this thread.
                    string server = UserSettings.Instance.Server;
                    // Nothing listens on port 1 of the loopback, so the request fails before any
                    // database is reached.
                    UserSettings.Instance.Server = "http://127.0.0.1:1";
                    // Query is invoked directly, so this failure happens on the calling thread
                    // with no worker.
                    Modal.Dismissing(() => typeof(OneKeyPanel).GetMethod("Query", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(panel, null), dialog => captions.Add(dialog.Text));
                    UserSettings.Instance.Server = server;
                    Assert.Equal(new[] { "查询出错", "查询出错" }, captions);
                    // A child's Enabled reads false while its form is disabled, and the modal run
                    // left this form disabled; re-enabling it lets the check see the button's own
                    // state.
                    form.Enabled = true;
                    Assert.True(start.Enabled);
                }
                // The shortcut panel's query, started by its button, shows such a failure on this window's thread too.
                using (Form form = new Form())
                using (ShortCutPanel panel = new ShortCutPanel())
                {
                    form.Controls.Add(panel);
                    Control start = panel.Controls.Find("btnQuery", true)[0];
                    List<string> captions = new List<string>();
                    string server = UserSettings.Instance.Server;
                    UserSettings.Instance.Server = "http://127.0.0.1:1";
                    Modal.Dismissing(() =>
                    {
                        form.Show();
                        typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(start, new object[] { EventArgs.Empty });
                        Thread query = (Thread)typeof(ShortCutPanel).GetField("queryThread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel);
                        for (DateTime end = DateTime.Now.AddSeconds(60); query.IsAlive && DateTime.Now < end; )
                            Application.DoEvents();
                    }, dialog => captions.Add(dialog.Text + (dialog.InvokeRequired ? " on another thread" : "")));
                    UserSettings.Instance.Server = server;
                    Assert.Equal(new[] { "查询出错" }, captions);
                    Assert.True(start.Enabled);
                }
                // A one-key search still running stops with its panel.
                using (Form form = new Form())
                {
                    // Not in a using: the panel is disposed explicitly below while its query is
                    // still running.
                    OneKeyPanel panel = new OneKeyPanel();
                    form.Controls.Add(panel);
                    form.Show();
                    // A keyword without the bare "or", so the query does not fail at once and is
                    // still running at the dispose.
                    panel.Controls.Find("txtKeyword", true)[0].Text = "电子 北京";
                    typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(panel.Controls.Find("btnQuery", true)[0], new object[] { EventArgs.Empty });
                    Thread query = (Thread)typeof(OneKeyPanel).GetField("queryThread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel);
                    Exception unhandled = null;
                    // Subscribed before the dispose, so an exception the worker throws after its
                    // panel is gone is recorded here.
                    AppDomain.CurrentDomain.UnhandledException += (sender, e) => unhandled = (Exception)e.ExceptionObject;
                    panel.Dispose();
                    // The worker must end within ten seconds of its panel being disposed.
                    Assert.True(query.Join(10000));
                    Assert.Null(unhandled);
                }
                // The instant search panel: a site that fails to load leaves the result list's host the active one.
                UserSettings.Instance.IsOnline = true;
                WorkbenchSingleton.Workbench = new Talrevan.Client.GuiBase.Gui.DefaultWorkbench();
                using (Form form = (Form)WorkbenchSingleton.Workbench)
                {
                    SearchBriefContentPanel panel = new SearchBriefContentPanel();
                    form.Controls.Add(panel);
                    form.Show();
                    ComboBox sites = (ComboBox)panel.Controls.Find("cboTargetWeb", true)[0];
                    string server = UserSettings.Instance.Server;
                    UserSettings.Instance.Server = "http://127.0.0.1:1";
                    List<string> captions = new List<string>();
                    // Index 1 is a site not loaded yet; with the server unreachable, loading it
                    // fails with one message.
                    Modal.Dismissing(() => sites.SelectedIndex = 1, dialog => captions.Add(dialog.Text));  // AquaFind, not loaded yet
                    UserSettings.Instance.Server = server;
                    Assert.Equal(new[] { "连接失败" }, captions);
                    // After the failure the panel's host is still the very object the result list
                    // holds.
                    Assert.Same(SearchListPanel.Instance.SearchEngineHost, typeof(SearchBriefContentPanel).GetField("searchEngineHost", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel));
                }
            });
        }

        [Fact]
        public void SmsDialogSendsThroughTheCommunicationService()
        {
            // The Guid makes the text unique, so the outbox check cannot match a message from an
            // earlier run.
            string message = "短信 " + Guid.NewGuid().ToString("N");
            // The body runs in another application domain, so the text travels through the
            // domain's data rather than a captured variable.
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
                        // The send button is found by its caption.
                        if (control is Button && control.Text == "发送")
                            send = (Button)control;
                    }
                    Assert.Equal(1, Modal.Dismissing(send.PerformClick));
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                }
            });
            // Read after the body has returned, so the send has completed; the gateway lists each
            // message as the phone, a tab, then the text.
            WebClient gateway = new WebClient();
            gateway.Encoding = Encoding.UTF8;
            Assert.Contains("13900000000\t" + message, gateway.DownloadString("http://127.0.0.1:18081/outbox"));
        }
    }
}
