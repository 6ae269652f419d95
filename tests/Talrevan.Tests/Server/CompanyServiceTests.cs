using System;
using System.Data;
using Talrevan.Business;
using Talrevan.Business.Application.Entities;
using Xunit;

namespace Talrevan.Tests.Server
{
	/// <summary>
	/// The user's companies through ServiceInterfaces.Company (CompanyService in process).
	/// </summary>
	[Collection("Database")]
	public class CompanyServiceTests
	{
		/// <summary>
		/// Page size 10 and page 0; only the total count is used.
		/// </summary>
		private static int Count(string keyword, string province)
		{
			int count = 0;
			ServiceInterfaces.Company.GetCompanys(keyword, "", "", "", province, "", "", 10, 0, ref count);
			return count;
		}

		[Fact]
		public void MergeReportsNewThenRepeatThenMerged()
		{
			// The Guid suffix keeps names unique across runs sharing the database.
			string name = "合并" + Guid.NewGuid().ToString("N");
			CompanyData first = ServerContext.NewCompany(name, "张三", "北京");
			Assert.Equal((int)DataSaveResult.Success, ServiceInterfaces.Company.Merge(first));
			// The same name, person and province again is a repeat; with a new phone it is a
			// merge, and the phone lands on the first record.
			Assert.Equal((int)DataSaveResult.Repeat, ServiceInterfaces.Company.Merge(ServerContext.NewCompany(name, "张三", "北京")));

			CompanyData more = ServerContext.NewCompany(name, "张三", "北京");
			more.Companys[0].Phone = "010-12345678";
			Assert.Equal((int)DataSaveResult.Merge, ServiceInterfaces.Company.Merge(more));
			Assert.Equal("010-12345678", ServiceInterfaces.Company.GetCompanyById(first.Companys[0].CompanyId).Companys[0].Phone);
		}

		[Fact]
		public void UpdateThenDeleteCompany()
		{
			string name = "更新" + Guid.NewGuid().ToString("N");
			CompanyData data = ServerContext.NewCompany(name, "李四", "上海");
			ServiceInterfaces.Company.Merge(data);
			Guid id = data.Companys[0].CompanyId;

			CompanyData stored = ServiceInterfaces.Company.GetCompanyById(id);
			stored.Companys[0].Fax = "021-7654321";
			ServiceInterfaces.Company.Update(stored);
			Assert.Equal("021-7654321", ServiceInterfaces.Company.GetCompanyById(id).Companys[0].Fax);

			ServiceInterfaces.Company.DeleteCompanyById(id);
			// A deleted company is no longer counted.
			Assert.Equal(0, Count(name, ""));
		}

		[Fact]
		public void CompanyListIsPagedAndFiltered()
		{
			string token = "分页" + Guid.NewGuid().ToString("N");
			ServiceInterfaces.Company.Merge(ServerContext.NewCompany(token + "甲", "王五", "北京"));
			ServiceInterfaces.Company.Merge(ServerContext.NewCompany(token + "乙", "赵六", "北京"));
			ServiceInterfaces.Company.Merge(ServerContext.NewCompany("丙" + Guid.NewGuid().ToString("N"), token, "上海"));

			int count = 0;
			// Page size 2 of 3 matches: page 0 holds 2 rows, page 1 the remaining 1.
			CompanyData page = ServiceInterfaces.Company.GetCompanys(token, "", "", "", "", "", "", 2, 0, ref count);
			Assert.Equal(3, count);
			Assert.Equal(2, page.Tables["Companys"].Rows.Count);
			Assert.Equal(1, ServiceInterfaces.Company.GetCompanys(token, "", "", "", "", "", "", 2, 1, ref count).Tables["Companys"].Rows.Count);

			// the keyword also matches the contact person; the province narrows it
			Assert.Equal(1, Count(token, "上海"));
			Assert.Equal(2, Count(token, "北京"));
		}
	}
}
