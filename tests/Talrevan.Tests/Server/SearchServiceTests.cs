using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Threading;
using Talrevan.Business;
using Talrevan.Business.Application.Entities;
using Talrevan.Business.Application.Exceptions;
using Xunit;

namespace Talrevan.Tests.Server
{
	/// <summary>
	/// Words of the seeded central companies (Talrevan.Business.Application/Database/seed.sql): Common in two, Rare and Other in one each.
	/// </summary>
	internal static class SeedWords
	{
		public const string Common = "有限公司";
		public const string Rare = "通讯";
		public const string Other = "泵";
	}

	/// <summary>
	/// The central company search, industries, lookups and customize tables, as the client reaches them.
	/// </summary>
	[Collection("Database")]
	public class SearchServiceTests
	{
		private static CompanyData Search(string queryString, ref int count)
		{
			return ServiceInterfaces.Authentication.GetCompanys(queryString, ref count);
		}

		[Fact]
		public void TrialUserMayNotCollectPastThousandRecords()
		{
			int count = 0;
			// For a trial user page 19 is still allowed and page 20 is refused as past the
			// thousand-record limit.
			ServerContext.SignIn(Guid.NewGuid(), "Trial");
			Assert.Throws<RecordExceedLimiteException>(() => Search("Keyword=公司&PageIndex=20", ref count));
			Search("Keyword=公司&PageIndex=19", ref count);

			// Signed in without the trial role the same page is served.
			ServerContext.SignIn(Guid.NewGuid());
			Search("Keyword=公司&PageIndex=20", ref count);
			Assert.True(count > 0);
		}

		[Fact]
		public void KeywordFilterMatchesEachWordAndAlternatives()
		{
			ServerContext.SignIn(Guid.NewGuid());
			int all = 0, one = 0, either = 0;
			CompanyData page = Search("Keyword=" + SeedWords.Common + "&PageIndex=0", ref all);
			Assert.True(all >= 2);
			foreach (CompanyData.CompanysRow row in page.Companys)
				Assert.Contains(SeedWords.Common, row.FullName + row.Address + row.Person + row.IndustryType + row.BusinessScope + row.Description + row.Province + row.City);

			Search("Keyword=" + SeedWords.Rare + "&PageIndex=0", ref one);
			Assert.Equal(1, one);
			// Parentheses with "or" take either word, so more match than the rare word alone.
			Search("Keyword=(" + SeedWords.Rare + " or " + SeedWords.Other + ")&PageIndex=0", ref either);
			Assert.True(either > one);
			// Two words separated by a space must both match, which leaves one seeded company.
			Search("Keyword=" + SeedWords.Other + " " + SeedWords.Common + "&PageIndex=0", ref one);
			Assert.Equal(1, one);
			// No condition at all, as the one-key and shortcut panels send it: every company.
			Search("&PageIndex=0", ref either);
			Assert.True(either >= all);
		}

		[Fact]
		public void IndustriesFormATree()
		{
			// Parent "0" at level 1 gives the root industries.
			IndustryData roots = ServiceInterfaces.Authentication.GetIndustrys("0", 1);
			Assert.NotEmpty(roots.Industrys.Rows);
			string rootId = roots.Industrys[0].Id;
			IndustryData children = ServiceInterfaces.Authentication.GetIndustrys(rootId, 2);
			Assert.NotEmpty(children.Industrys.Rows);
			foreach (DataRow row in children.Industrys.Rows)
				Assert.Equal(rootId, row["ParentId"]);
		}

		[Fact]
		public void LookUpsLoadAndSave()
		{
			DataView provinces = LookUpManager.Instance.GetLookUp("Provinces");
			Assert.True(provinces.Count > 0);
			// ReferenceId is the key the name is looked up by.
			Guid provinceId = (Guid)provinces[0]["ReferenceId"];
			Assert.Equal(provinces[0]["Name"], LookUpManager.Instance.GetProvincesById(provinceId));

			DataSet cities = ServiceInterfaces.Company.GetLookUp("Citys");
			DataRow city = cities.Tables[0].NewRow();
			city["ReferenceId"] = Guid.NewGuid();
			city["Name"] = "新城" + Guid.NewGuid().ToString("N");
			city["ProvinceId"] = provinceId;
			cities.Tables[0].Rows.Add(city);
			DataSet saved = ServiceInterfaces.Company.SaveLookUp(cities);
			Assert.Single(saved.Tables["Citys"].Select("Name = '" + city["Name"] + "'"));

			// a failed read reaches the caller and leaves the configured database in use
			Assert.ThrowsAny<Exception>(() => ServiceInterfaces.Company.GetLookUp("Nothings"));
			// ConnectionProbe exposes the protected ConnectionString of a new component.
			Assert.Equal(ConfigurationManager.AppSettings["Talrevan.Server.Data.Sql.SqlDataAccessLogicComponent.ConnectionString"], new ConnectionProbe().Current);
		}

		private class ConnectionProbe : Talrevan.Server.Data.Sql.SqlDataAccessLogicComponent
		{
			public string Current
			{
				get { return ConnectionString; }
			}
		}

		/// <summary>
		/// A new manager with nothing loaded, unlike the shared Instance.
		/// </summary>
		private class FreshLookUps : LookUpManager
		{
		}

		[Fact]
		public void LookUpTableLoadsOnceForCallersAtOnce()
		{
			LookUpManager lookUps = new FreshLookUps();
			int count = ServiceInterfaces.Company.GetLookUp("Provinces").Tables[0].Rows.Count;
			// Four threads load the same table at once; the row count must equal one load's, so no
			// concurrent load adds rows twice.
			Thread[] callers = Enumerable.Range(0, 4).Select(i => new Thread(() => lookUps.GetLookUpTable("Provinces"))).ToArray();
			foreach (Thread caller in callers)
				caller.Start();
			foreach (Thread caller in callers)
				caller.Join();
			Assert.Equal(count, lookUps.LookUpData.Tables["Provinces"].Rows.Count);
			// a table the lookup data doesn't hold has no default
			Assert.Equal(string.Empty, lookUps.GetDefault("Countrys"));
		}

		[Fact]
		public void CustomizeTablesLoad()
		{
			Assert.True(CustomizeManager.Instance.GetCustomizeView("ListViews").Count > 0);
			// a field's legend name is the one of the table asked for (the company table's in the seed)
			Assert.Equal("公司名称", CustomizeManager.Instance.GetFieldLegendName(new Guid("c1000000-0000-0000-0000-000000000001"), "FullName"));
			// Guid.Empty names no table, so the legend name is empty.
			Assert.Equal(string.Empty, CustomizeManager.Instance.GetFieldLegendName(Guid.Empty, "FullName"));
		}
	}
}
