using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Talrevan.Business;
using Talrevan.Business.Application.Entities;
using Talrevan.Business.Application.Exceptions;
using Talrevan.Business.Application.Services;
using Talrevan.Security;
using Xunit;

namespace Talrevan.Tests.Web
{
	/// <summary>
	/// The services as the client reaches them: ServiceInterfaces / ServiceFactory give the Talrevan.Business adapters,
	/// which call the endpoints of the running web host over SOAP. Each body runs in the client domain.
	/// </summary>
	[Collection("Database")]
	public class RemoteServiceTests : IClassFixture<WebServerFixture>
	{
		/// <summary>
		/// One fixture instance serves every test in this class.
		/// </summary>
		private readonly WebServerFixture server;

		public RemoteServiceTests(WebServerFixture server)
		{
			this.server = server;
		}

		private static CallerCredentials Credentials(string name, string password)
		{
			CallerCredentials credentials = new CallerCredentials();
			credentials.Name = name;
			credentials.Password = password;
			credentials.OrganizationCode = "";
			return credentials;
		}

		/// <summary>
		/// Sets the factory-wide credentials, so every later ServiceInterfaces call in this domain
		/// uses this user until set again.
		/// </summary>
		private static void SignIn(string name, string password)
		{
			ServiceFactory.CallerCredentials = Credentials(name, password);
		}

		[Fact]
		public void SignInRefusesWrongPasswordAndClosedAccounts()
		{
			server.Run(() =>
			{
				DataRow user = ServiceInterfaces.Authentication.AuthenticateUser("trial", "trial", "").Tables["Users"].Rows[0];
				Assert.Equal("trial", user["UserName"]);
				Assert.Equal(1, user["UserType"]);
				// The user row is returned without its password column.
				Assert.False(user.Table.Columns.Contains("Password"));

				// The refusals reach the sign-in dialog in the user's language; a name that doesn't exist is a
				// wrong one, with nothing to activate.
				Assert.Equal("用户名或密码错误！", Assert.Throws<UnauthorizedAccessException>(() => ServiceInterfaces.Authentication.AuthenticateUser("trial", "wrong", "")).Message);
				// An unknown name gets the same message as a wrong password.
				Assert.Equal("用户名或密码错误！", Assert.Throws<UnauthorizedAccessException>(() => ServiceInterfaces.Authentication.AuthenticateUser("nobody", "trial", "")).Message);
				Assert.Equal("该帐号已被锁定！", Assert.Throws<UnauthorizedAccessException>(() => ServiceInterfaces.Authentication.AuthenticateUser("locked", "locked", "")).Message);
				Assert.True(ServiceInterfaces.Authentication.GetActivateStatus("nobody"));
				// An existing account that still needs activation reports false.
				Assert.False(ServiceInterfaces.Authentication.GetActivateStatus("newuser"));
				Assert.Equal("用户名或激活码错误！", Assert.Throws<UnauthorizedAccessException>(() => ServiceInterfaces.Authentication.Activate("newuser", "secret", "WRONG")).Message);

				// Every other call signs in with the header the adapter sends.
				SignIn("trial", "wrong");
				// SignIn only stores the header, so the wrong password is refused here, on the
				// first call that sends it.
				Assert.Throws<UnauthorizedAccessException>(() => ServiceInterfaces.Configuration.GetAvailableTargetWebByUserId());
			});
		}

		[Fact]
		public void SignedInUserGetsHisSitesAndTheirConfiguration()
		{
			server.Run(() =>
			{
				SignIn("trial", "trial");
				TargetWebData mine = ServiceInterfaces.Configuration.GetAvailableTargetWebByUserId();
				Assert.NotEmpty(mine.TargetWebs.Rows);
				Guid webId = mine.TargetWebs[0].TargetWebId;
				// The other sites list leaves out the sites the user already has.
				Assert.DoesNotContain(webId, ServiceInterfaces.Configuration.GetMoreTargetWeb().TargetWebs.Rows.Cast<TargetWebData.TargetWebsRow>().Select(row => row.TargetWebId));
				Assert.Contains("<targetWeb", ServiceInterfaces.Configuration.GetConfigurationByTargetWebId(webId).OuterXml);
			});
		}

		[Fact]
		public void CompanyIsStoredFetchedUpdatedAndDeleted()
		{
			server.Run(() =>
			{
				SignIn("trial", "trial");
				CompanyData data = new CompanyData();
				CompanyData.CompanysRow row = (CompanyData.CompanysRow)data.Companys.NewRow();
				row.CompanyId = Guid.NewGuid();
				row.FullName = "远程" + row.CompanyId.ToString("N");
				row.Province = "北京";
				row.FromWeb = "127.0.0.1";
				row.CreationTime = row.LastModificationTime = DateTime.Now;
				data.Companys.Rows.Add(row);
				ICompanyService company = ServiceInterfaces.Company;
				Assert.Equal((int)DataSaveResult.Success, company.Merge(data));
				// Merging the same row a second time reports Repeat, not another insert.
				Assert.Equal((int)DataSaveResult.Repeat, company.Merge(data));

				CompanyData stored = company.GetCompanyById(row.CompanyId);
				Assert.Equal(row.FullName, stored.Companys[0].FullName);

				stored.Companys[0].Fax = "010-7654321";
				company.Update(stored);
				Assert.Equal("010-7654321", company.GetCompanyById(row.CompanyId).Companys[0].Fax);

				company.DeleteCompanyById(row.CompanyId);
				int count = 0;
				// The match count comes back through ref and must be zero once the company is
				// deleted.
				company.GetCompanys(row.FullName, "", "", "", "", "", "", 10, 0, ref count);
				Assert.Equal(0, count);
			});
		}

		[Fact]
		public void DirectorySearchStopsTrialUsersAtThousandRecords()
		{
			server.Run(() =>
			{
				SignIn("trial", "trial");
				int count = 0;
				CompanyData page = ServiceInterfaces.Authentication.GetCompanys("Keyword=公司&PageIndex=0", ref count);
				Assert.True(count > 0 && page.Companys.Count > 0);
				// A deep page is refused for the trial user at the record limit; the same page is
				// allowed for "full" below.
				Assert.Throws<RecordExceedLimiteException>(() => ServiceInterfaces.Authentication.GetCompanys("Keyword=公司&PageIndex=20", ref count));

				// Create takes its own credentials, so this adapter ignores the factory-wide
				// sign-in set above.
				IAuthenticationService full = (IAuthenticationService)ServiceFactory.Create(typeof(IAuthenticationService), Credentials("full", "full"));
				full.GetCompanys("Keyword=公司&PageIndex=20", ref count);
			});
		}

		[Fact]
		public void RegistrationWithWrongValidateCodeIsRefused()
		{
			server.Run(() =>
			{
				IRegisteWebService registe = ServiceInterfaces.RegisteWebAdapter;
				// The validate image bytes must decode as a bitmap 60 pixels wide.
				using (Bitmap image = new Bitmap(new MemoryStream(registe.GetValidateImage())))
					Assert.Equal(60, image.Width);

				RegisterUserData users = new RegisterUserData();
				DataRow user = users.RegisterUsers.NewRow();
				user["UserName"] = "new" + Guid.NewGuid().ToString("N").Substring(0, 8);
				users.RegisterUsers.Rows.Add(user);
				// A wrong validate code is refused with ArgumentException.
				Assert.Throws<ArgumentException>(() => registe.RegisteNewUser(users, "wrong"));
			});
		}

		[Fact]
		public void SmsGoesThroughTheUsersGatewayService()
		{
			string message = "你好 " + Guid.NewGuid().ToString("N");
			// The lambda runs in the client domain, so the message is handed over as domain data
			// and read back with GetData.
			server.SetData("message", message);
			server.Run(() =>
			{
				string text = (string)AppDomain.CurrentDomain.GetData("message");
				ICommunicationService trial = (ICommunicationService)ServiceFactory.Create(typeof(ICommunicationService), Credentials("trial", "trial"));
				// The trial account has no SMS service, so it is refused with a message in the
				// user's language.
				Assert.Equal("您的帐号尚未开通短信服务！", Assert.Throws<SMSServiceNotRegisteException>(() => trial.SendSMS("13800000000", text)).Message);
				ICommunicationService full = (ICommunicationService)ServiceFactory.Create(typeof(ICommunicationService), Credentials("full", "full"));
				full.SendSMS("13800000000", text);
				full.SendSMS("+8613800000000", text);
				full.PhoneCall("+8601000000002", "+8613800000000");
			});
			// The gateway outbox is read after Run returns. It holds one tab-separated line per
			// message, with each number exactly as it was passed.
			WebClient gateway = new WebClient();
			// UTF-8 so the Chinese text in the outbox matches the sent string.
			gateway.Encoding = Encoding.UTF8;
			string outbox = gateway.DownloadString("http://127.0.0.1:18081/outbox");
			Assert.Contains("SMS\t9000001\t13800000000\t" + message, outbox);
			Assert.Contains("SMS\t9000001\t+8613800000000\t" + message, outbox);
			Assert.Contains("CALL\t9000002\t+8601000000002\t+8613800000000", outbox);
		}
	}
}
