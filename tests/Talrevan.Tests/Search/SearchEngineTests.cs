using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using SiteStandIn;
using Talrevan.Business;
using Talrevan.Business.Application.Entities;
using Talrevan.Business.Security;
using Talrevan.Client.Core.Services;
using Talrevan.Security;
using Talrevan.SearchEngine.Core;
using Talrevan.SearchEngine.Core.Components;
using Talrevan.SearchEngine.Core.UI;
using Xunit;

namespace Talrevan.Tests.Search
{
	/// <summary>
	/// Searches as the client runs them: the signed-in trial user's site list gives the Block, ObjectFactory
	/// creates that engine's host, Load takes the site's configuration from the server, Start runs the search
	/// against the site stand-in, and every record comes out of SearchedDataQueue with its merge status.
	/// </summary>
	[Collection("Database")]
	public class SearchEngineTests : IClassFixture<SearchFixture>
	{
		private readonly SearchFixture fixture;

		public SearchEngineTests(SearchFixture fixture)
		{
			this.fixture = fixture;
		}

		private const string AquaFind = "c0000000-0000-0000-0000-000000000003";
		private const string ChinaFastener = "c0000000-0000-0000-0000-000000000015";

		/// <summary>Signs in as the trial user and creates and loads the host of one of the user's sites.</summary>
		private static AbstractSearchEngineHost Load(string targetWebId)
		{
			CallerCredentials credentials = new CallerCredentials();
			credentials.Name = "trial";
			credentials.Password = "trial";
			credentials.OrganizationCode = "";
			ServiceFactory.CallerCredentials = credentials;
			foreach (TargetWebData.TargetWebsRow row in ServiceInterfaces.Configuration.GetAvailableTargetWebByUserId().TargetWebs.Rows)
			{
				if (row.TargetWebId != new Guid(targetWebId))
					continue;
				ISearchEngineHost host = (ISearchEngineHost)ObjectFactory.CreateInstanceByBlock(row.Block);
				host.SearchEngine.Load(row.TargetWebId);
				host.SearchEngine.Reset();
				Assert.Equal(row.Url, "http://" + host.SearchEngine.TargetWeb.Name);
				return (AbstractSearchEngineHost)host;
			}
			throw new Exception("The trial user has no site " + targetWebId);
		}

		/// <summary>Runs a whole search (and started, once it runs) and gives the queued records' rows, each with its status.</summary>
		private static List<DataRow> Search(AbstractSearchEngineHost host, Action started = null)
		{
			ManualResetEvent finished = new ManualResetEvent(false);
			host.SearchEngine.Finished += delegate { finished.Set(); };
			VisitedTargetUrlQueue.SingletonInstance.Reset();
			host.Start();
			if (started != null)
				started();
			Assert.True(finished.WaitOne(120000));
			Assert.Equal(0, host.SearchEngine.BadThreadCounter);
			List<DataRow> rows = new List<DataRow>();
			while (host.SearchEngine.SearchedDataQueue.Count > 0)
			{
				CompanyData data = (CompanyData)host.SearchEngine.SearchedDataQueue.Dequeue();
				DataRow row = data.Tables[0].Rows[0];
				row.Table.Columns.Add("Status", typeof(int)).DefaultValue = data.ExtendedProperties["Status"];
				row["Status"] = data.ExtendedProperties["Status"];
				rows.Add(row);
			}
			return rows;
		}

		/// <summary>
		/// Waits for the search's sign-in dialog, types the password and the code of the stand-in's picture (the
		/// session its address names), and accepts.
		/// </summary>
		private static void SignIn(AbstractSearchEngineHost host, string password)
		{
			SignInDialog dialog;
			// It is the only window of this domain.
			while ((dialog = Application.OpenForms.Count > 0 ? Application.OpenForms[0] as SignInDialog : null) == null)
				Thread.Sleep(100);
			string code = Site.Code(Regex.Match(host.SearchEngine.TargetWeb.Prepare.SignInForm.Parameters["v_secret"].Src, @"id=(\d+)").Groups[1].Value);
			dialog.Invoke((MethodInvoker)delegate
			{
				foreach (Control box in dialog.Controls)
					if (box.Tag is Parameter && ((Parameter)box.Tag).Name != "username")
						box.Text = ((Parameter)box.Tag).Name == "password" ? password : code;
				dialog.DialogResult = DialogResult.OK;
			});
		}

		[Fact]
		public void AquaFindReadsBothResultPagesAndMergesEachCompany()
		{
			fixture.Run(() =>
			{
				AbstractSearchEngineHost host = Load(AquaFind);
				// Companies an earlier run stored, from any site of the stand-in (they share its names), would come back as repeats.
				foreach (CompanyData.CompanysRow old in ServiceInterfaces.Company.GetAllCompany("", "", "", "", "", "", "").Companys)
					ServiceInterfaces.Company.DeleteCompanyById(old.CompanyId);
				List<DataRow> rows = Search(host);
				// 40 links on the page at ll=0, 10 at ll=40, none at ll=80.
				Assert.Equal(50, rows.Count);
				Assert.Equal(3, host.SearchEngine.NavigateHelper.CurrentPageIndex);
				DataRow first = rows.Find(r => (string)r["Url"] == "http://www.aquafind.example/company/41.html");
				Assert.Equal("青岛李氏水产有限公司", first["FullName"]);
				Assert.Equal("sales41@trade1.example", first["EmailAddress"]);
				Assert.Equal("山东", first["Province"]);
				Assert.Equal("www.aquafind.example", first["FromWeb"]);
				// Each company is merged into the local store as it is read, with its status; a second search
				// finds every one of them there already.
				Assert.Contains(rows, r => (int)r["Status"] == (int)DataSaveResult.Success);
				Assert.True(ServiceInterfaces.Company.CheckUrl((string)first["Url"]));
				host.SearchEngine.Reset();
				Assert.All(Search(host), r => Assert.NotEqual((int)DataSaveResult.Success, r["Status"]));
			});
		}

		[Fact]
		public void CareerTimesCollectsEveryAddressWithItsOwnParser()
		{
			fixture.Run(() =>
			{
				AbstractSearchEngineHost host = Load("c0000000-0000-0000-0000-000000000016");
				List<DataRow> rows = Search(host);
				// The ten companies named 上海, five to a page.
				Assert.Equal(10, rows.Count);
				Assert.Equal(3, host.SearchEngine.NavigateHelper.CurrentPageIndex);
				DataRow row = rows.Find(r => (string)r["Url"] == "http://www.careertimes.example/company/7.html");
				Assert.Equal("上海赵氏包装有限公司", row["FullName"]);
				Assert.Equal("sales7@trade7.example", row["EmailAddress"]);
				Assert.Equal("", row["Description"]);
			});
		}

		[Fact]
		public void ChinaFastenerBuildsTheAddressFromTheScriptOfAGb2312Page()
		{
			fixture.Run(() =>
			{
				AbstractSearchEngineHost host = Load(ChinaFastener);
				List<DataRow> rows = Search(host);
				// Five fastener companies, three to a page.
				Assert.Equal(5, rows.Count);
				DataRow row = rows.Find(r => (string)r["Url"] == "http://www.chinafastener.example/company/30.html");
				Assert.Equal("宁波王氏紧固件有限公司", row["FullName"]);
				Assert.Equal("sales30@trade0.example", row["EmailAddress"]);
			});
		}

		/// <summary>The host of part NNN's site (its id ends in the part's number).</summary>
		private static AbstractSearchEngineHost Part(string part)
		{
			return Load("c0000000-0000-0000-0000-000000000" + part);
		}

		/// <summary>Paging, each by its site's own address (CommerceTW, GTDChina, ZHHR, HC360) and a posted term (BrazilTradeNet).</summary>
		[Fact]
		public void EachResultPageIsAskedByItsOwnAddress()
		{
			fixture.Run(() =>
			{
				// Every company, ten to a page: CommerceTW's page segment (.../sales/p2/) and GTDChina's
				// "Display more" link after the page links, followed to its last page.
				Assert.Equal(50, Search(Part("032")).Count);
				AbstractSearchEngineHost gtd = Part("039");
				Assert.Equal(50, Search(gtd).Count);
				// A next search of one page follows no link of the last one.
				gtd.SearchEngine.TargetWeb.CurrentQueryCondition.Paramters["q"].Chosen[0].Value = "紧固件";
				Assert.Equal(5, Search(gtd).Count);
				// ZHHR asks from the first entry (Start=1, 30, ...), HC360 likewise (start=1, 25, 49).
				AbstractSearchEngineHost zhhr = Part("058");
				zhhr.SearchEngine.TargetWeb.CurrentQueryCondition.Paramters["keyword"].Chosen[0].Value = "有限公司";
				Assert.Equal(50, Search(zhhr).Count);
				// BrazilTradeNet posts its product term encoded.
				AbstractSearchEngineHost brazil = Part("029");
				brazil.SearchEngine.TargetWeb.CurrentQueryCondition.Paramters["txtProduto"].Chosen[0].Value = "紧固件";
				Assert.Equal(5, Search(brazil).Count);
				// Each HC360 page has its own member tier: even ids carry the mark.
				List<DataRow> rows = Search(Part("040"));
				Assert.Equal(50, rows.Count);
				Assert.All(rows, r => Assert.Equal(Regex.IsMatch((string)r["Url"], @"[02468]\.html$") ? "买卖通" : "", r["MemberType"]));
			});
		}

		[Fact]
		public void ACompanyPageKeepsTheWordsOfItsFields()
		{
			fixture.Run(() =>
			{
				// VDMA keeps one space where the address breaks its line.
				DataRow vdma = Search(Part("054")).Find(r => ((string)r["Url"]).EndsWith("/7.html"));
				Assert.Equal("上海市工业路8号 上海", vdma["Address"]);
				// A second tag narrows the first one's result (CareerTimes, RecruitOnline).
				foreach (string part in new[] { "016", "052" })
				{
					AbstractSearchEngineHost host = Part(part);
					XmlDocument tag = new XmlDocument();
					tag.LoadXml("<tag expression='^(.*?)有限公司' index='1' />");
					host.SearchEngine.TargetWeb.TargetPages[0].Fields["FullName"].Tags.Add(new Tag(tag.DocumentElement));
					DataRow row = Search(host).Find(r => ((string)r["Url"]).EndsWith("/7.html"));
					Assert.Equal("上海赵氏包装", row["FullName"]);
				}
			});
		}

		[Fact]
		public void AResumedSearchWhoseQueryIsNoLongerOfferedEnds()
		{
			fixture.Run(() =>
			{
				// BrazilTradeNet, DepThai, JobHA and the core's own query (AquaFind).
				foreach (string part in new[] { "029", "034", "044", "003" })
				{
					AbstractSearchEngineHost host = Part(part);
					host.SearchEngine.IsContinue = true;
					bool queried = true;
					Thread query = new Thread(() => queried = host.SearchEngine.QueryHelper.Query("q=gone")) { IsBackground = true };
					query.Start();
					Assert.True(query.Join(10000), part);
					Assert.False(queried);
				}
			});
		}

		/// <summary>The choices of the condition panel's lists, as the client shows them.</summary>
		private static List<string> Choices(AbstractSearchEngineHost host)
		{
			List<string> choices = new List<string>();
			foreach (Control control in host.GetPanel().Controls[0].Controls)
				if (control is ComboBox)
					foreach (object item in ((ComboBox)control).Items)
						choices.Add((string)item);
			return choices;
		}

		[Fact]
		public void AnEngineOnItsOwnHostPagesByItsCatalogAddressAndRewritesTheWebAddress()
		{
			fixture.Run(() =>
			{
				// Each list shows 全部 once: heading several choices, where it searches each of them, or as a
				// site's only choice (Alibaba's four lists). ChaQY's 全部 goes through its ten trades, the whole site.
				Assert.Equal(new[] { "全部", "全部", "全部", "全部" }, Choices(Load("c0000000-0000-0000-0000-000000000027")));
				AbstractSearchEngineHost chaQY = Load("c0000000-0000-0000-0000-000000000002");
				Assert.Single(Choices(chaQY), "全部");
				Assert.Equal(50, Search(chaQY).Count);
				// MadeInChina, whose code names its site's host: the stand-in answers it through the server setting.
				AbstractSearchEngineHost host = Load("c0000000-0000-0000-0000-000000000046");
				Assert.Equal(new[] { "全部", "食品", "机械" }, Choices(host));
				List<DataRow> rows = Search(host);
				// Five companies in each of the two categories, each read with its showroom page.
				Assert.Equal(10, rows.Count);
				DataRow row = rows.Find(r => ((string)r["Url"]).EndsWith("/showroom/s16/companyinfo/16.html"));
				Assert.Equal("广州黄氏食品有限公司", row["FullName"]);
				Assert.Equal("食品", row["IndustryType"]);
				Assert.EndsWith("/redirect.do?action=com&sourceId=16", (string)row["Web"]);
			});
		}

		[Fact]
		public void NetSunBuyerSearchesOnlyOnceTheSiteTakesTheSignInOfTheDialog()
		{
			fixture.Run(() =>
			{
				AbstractSearchEngineHost host = Load("c0000000-0000-0000-0000-000000000047");
				ManualResetEvent finished = new ManualResetEvent(false);
				host.SearchEngine.Finished += delegate { finished.Set(); };
				host.Start();
				SignIn(host, "wrong");
				Assert.True(finished.WaitOne(60000));
				// The site refused the sign-in (403), so the search ended before its query.
				Assert.Equal(1, host.SearchEngine.BadThreadCounter);
				Assert.Equal(0, host.SearchEngine.SearchedDataQueue.Count);
				host.SearchEngine.Reset();
				// Every company of the stand-in, ten to a page.
				Assert.Equal(50, Search(host, () => SignIn(host, Site.Password)).Count);
			});
		}

		[Fact]
		public void RecordsLackingAFieldTheUserFiltersOnAreDropped()
		{
			fixture.Run(() =>
			{
				PropertyService properties = new PropertyService(Path.GetTempPath());
				ServiceManager.Services.AddService(properties);
				try
				{
					properties.SetProperty("Talrevan.SearchEngine.Core.Filter.Person", true);
					Assert.Equal(5, Search(Load(ChinaFastener)).Count);
					// No company of the site gives a mobile phone.
					properties.SetProperty("Talrevan.SearchEngine.Core.Filter.MobilePhone", true);
					Assert.Empty(Search(Load(ChinaFastener)));
				}
				finally
				{
					properties.SetProperty("Talrevan.SearchEngine.Core.Filter.Person", false);
					properties.SetProperty("Talrevan.SearchEngine.Core.Filter.MobilePhone", false);
				}
			});
		}

		[Fact]
		public void StopEndsTheSearch()
		{
			fixture.Run(() =>
			{
				AbstractSearchEngineHost host = Load(AquaFind);
				ManualResetEvent finished = new ManualResetEvent(false);
				bool stopping = false;
				host.SearchEngine.StopingThread += delegate { stopping = true; };
				host.SearchEngine.Finished += delegate { finished.Set(); };
				host.SearchEngine.BeforeParseTargetUrl += delegate { host.SearchEngine.IsStopByUser = true; host.Stop(); };
				VisitedTargetUrlQueue.SingletonInstance.Reset();
				host.Start();
				Assert.True(finished.WaitOne(60000));
				Assert.True(stopping);
				Assert.True(host.CurrentThread.Join(5000));
				// The page being read when Stop came is the only one read.
				Assert.Equal(1, host.SearchEngine.SearchedDataQueue.Count);
			});
		}

		[Fact]
		public void ASiteThatCannotLoadFailsAsTheClientReportsIt()
		{
			fixture.Run(() =>
			{
				// An engine the application doesn't have: the client's "搜索引擎加载失败" message.
				Assert.ThrowsAny<Exception>(() => ObjectFactory.CreateInstanceByBlock("NoSuchEngine"));
				// A server out of reach: the client's "无法连接到服务器" message.
				AbstractSearchEngineHost host = Load(AquaFind);
				string server = UserSettings.Instance.Server;
				UserSettings.Instance.Server = "http://127.0.0.1:9";
				try
				{
					Assert.Throws<WebException>(() => host.SearchEngine.Load(new Guid(AquaFind)));
				}
				finally
				{
					UserSettings.Instance.Server = server;
				}
			});
		}
	}
}
