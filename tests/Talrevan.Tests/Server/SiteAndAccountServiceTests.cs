using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web;
using Talrevan.Business;
using Talrevan.Business.Application.Entities;
using Talrevan.Business.Configuration.Exceptions;
using Talrevan.Server.Data.Sql;
using Talrevan.Server.Security;
using Xunit;

namespace Talrevan.Tests.Server
{
	/// <summary>
	/// Target sites, registration and the database commands.
	/// </summary>
	[Collection("Database")]
	public class SiteAndAccountServiceTests
	{
		private static Guid[] SiteIds(TargetWebData data)
		{
			return data.TargetWebs.Rows.Cast<TargetWebData.TargetWebsRow>().Select(r => r.TargetWebId).ToArray();
		}

		[Fact]
		public void AllSitesAreListedAndFilteredByKeyword()
		{
			TargetWebData all = ServiceInterfaces.Configuration.GetAllAvailableTargetWeb("", "");
			Assert.True(all.TargetWebs.Count >= 2);
			TargetWebData.TargetWebsRow site = all.TargetWebs[0];
			TargetWebData found = ServiceInterfaces.Configuration.GetAllAvailableTargetWeb(site.Name, "");
			Assert.Contains(site.TargetWebId, SiteIds(found));
			// The keyword matches the name or the URL, ignoring case.
			Assert.All(found.TargetWebs.Rows.Cast<TargetWebData.TargetWebsRow>(), r => Assert.Contains(site.Name.ToLower(), (r.Name + r.Url).ToLower()));
		}

		[Fact]
		public void UserSitesFollowBuyAndSave()
		{
			Guid[] all = SiteIds(ServiceInterfaces.Configuration.GetAllAvailableTargetWeb("", ""));
			Guid userId = Guid.NewGuid();
			// A new user has bought no site yet.
			ServerContext.SignIn(userId, "Trial");
			Assert.Empty(SiteIds(ServiceInterfaces.Configuration.GetAvailableTargetWebByUserId()));

			ServiceInterfaces.Configuration.BuyTargetWeb(all[0]);
			Assert.Equal(new[] { all[0] }, SiteIds(ServiceInterfaces.Configuration.GetAvailableTargetWebByUserId()));

			UserWebData userWebs = new UserWebData();
			UserWebData.UserWebsRow row = (UserWebData.UserWebsRow)userWebs.UserWebs.NewRow();
			row.UserId = userId;
			row.WebId = all[1];
			userWebs.UserWebs.Rows.Add(row);
			// Saving replaces the user's whole set: only the saved site remains, not the bought
			// one.
			ServiceInterfaces.Configuration.SaveUserWeb(userWebs);
			Assert.Equal(new[] { all[1] }, SiteIds(ServiceInterfaces.Configuration.GetAvailableTargetWebByUserId()));

			// the user removed every site
			ServiceInterfaces.Configuration.SaveUserWeb(new UserWebData());
			Assert.Empty(SiteIds(ServiceInterfaces.Configuration.GetAvailableTargetWebByUserId()));
		}

		[Fact]
		public void StatementsTakeTheUserOfTheirOwnRequest()
		{
			// two users ask for the same statement at once
			XMLSqlParameterCollection parameters = XMLSqlHelper.Instance.GetStatementById("GetAvailableTargetWebByUserId").Parameters;
			// The parameter collection is shared by both threads; each must still read its own
			// user's id, and 5000 rounds give the two threads room to interleave.
			int wrong = 0;
			Thread[] users = new Thread[2];
			for (int t = 0; t < users.Length; t++)
				(users[t] = new Thread(() =>
				{
					Guid userId = Guid.NewGuid();
					ServerContext.SignIn(userId);
					for (int i = 0; i < 5000; i++)
						if (!userId.Equals(parameters.GetValuedParameters(null)["@CurrentUserId"].Value))
							Interlocked.Increment(ref wrong);
				})).Start();
			foreach (Thread user in users)
				user.Join();
			Assert.Equal(0, wrong);

			// an anonymous request after a signed-in one
			ServerContext.SignIn(Guid.NewGuid());
			ServiceInterfaces.Configuration.BuyTargetWeb(SiteIds(ServiceInterfaces.Configuration.GetAllAvailableTargetWeb("", ""))[0]);
			Assert.Single(SiteIds(ServiceInterfaces.Configuration.GetAvailableTargetWebByUserId()));
			// Without a request context there is no user, and the previous user's sites must not
			// show.
			HttpContext.Current = null;
			Assert.Empty(SiteIds(ServiceInterfaces.Configuration.GetAvailableTargetWebByUserId()));
		}

		[Fact]
		public void TicketIsEncryptedWithTheConfiguredKey()
		{
			Guid id = Guid.NewGuid();
			string ticket = new AuthenticationTicket(id).ToString();
			// The ticket must not match an encryption under the first key pair and must decrypt
			// with the pair the test configuration sets.
			Assert.NotEqual(SecurityUtils.Encrypt(id.ToString(), "CHANGEME", "CHANGEIV"), ticket);
			Assert.Equal(id.ToString(), SecurityUtils.Decrypt(ticket, "TestKey1", "TestIV01"));
		}

		[Fact]
		public void RegistrationRefusesATakenUserName()
		{
			RegisterUserData users = new RegisterUserData();
			RegisterUserData.RegisterUsersRow row = (RegisterUserData.RegisterUsersRow)users.RegisterUsers.NewRow();
			row.UserName = "u" + Guid.NewGuid().ToString("N").Substring(0, 12);
			row.FullName = "测试用户";
			row.EmailAddress = "user@example.test";
			users.RegisterUsers.Rows.Add(row);

			ServiceInterfaces.Registe.RegisteNewUser(users);
			// Registering the same data again is refused on the user name.
			Assert.Throws<UserNameAlreadyTakenException>(() => ServiceInterfaces.Registe.RegisteNewUser(users));
		}

		[Fact]
		public void ClearEmptiesCompaniesAndRestoreBringsThemBack()
		{
			string name = "备份" + Guid.NewGuid().ToString("N");
			ServiceInterfaces.Company.Merge(ServerContext.NewCompany(name, "周七", "广东"));
			string file = Path.Combine("/tmp", name + ".bak");  // written by the database server
			int count = 0;

			ServiceInterfaces.DataBase.BackUp(file);
			// Clear empties the whole company table shared with the other Database tests; the
			// restore puts it back.
			ServiceInterfaces.DataBase.Clear();
			ServiceInterfaces.Company.GetCompanys("", "", "", "", "", "", "", 10, 0, ref count);
			Assert.Equal(0, count);

			ServiceInterfaces.DataBase.Restore(file);
			ServiceInterfaces.DataBase.ReBuildIndex();
			ServiceInterfaces.Company.GetCompanys(name, "", "", "", "", "", "", 10, 0, ref count);
			Assert.Equal(1, count);
			File.Delete(file);
		}
	}
}
