using System;
using System.IO;
using System.Linq;
using Talrevan.Business;
using Talrevan.Business.Application.Entities;
using Talrevan.Business.Configuration.Exceptions;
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
			Assert.All(found.TargetWebs.Rows.Cast<TargetWebData.TargetWebsRow>(), r => Assert.Contains(site.Name.ToLower(), (r.Name + r.Url).ToLower()));
		}

		[Fact]
		public void UserSitesFollowBuyAndSave()
		{
			Guid[] all = SiteIds(ServiceInterfaces.Configuration.GetAllAvailableTargetWeb("", ""));
			Guid userId = Guid.NewGuid();
			ServerContext.SignIn(userId, "Trial");
			Assert.Empty(SiteIds(ServiceInterfaces.Configuration.GetAvailableTargetWebByUserId()));

			ServiceInterfaces.Configuration.BuyTargetWeb(all[0]);
			Assert.Equal(new[] { all[0] }, SiteIds(ServiceInterfaces.Configuration.GetAvailableTargetWebByUserId()));

			UserWebData userWebs = new UserWebData();
			UserWebData.UserWebsRow row = (UserWebData.UserWebsRow)userWebs.UserWebs.NewRow();
			row.UserId = userId;
			row.WebId = all[1];
			userWebs.UserWebs.Rows.Add(row);
			ServiceInterfaces.Configuration.SaveUserWeb(userWebs);
			Assert.Equal(new[] { all[1] }, SiteIds(ServiceInterfaces.Configuration.GetAvailableTargetWebByUserId()));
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
