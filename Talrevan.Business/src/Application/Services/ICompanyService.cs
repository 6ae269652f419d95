/*
 * Declares the company contract. Lookup tables are read and saved as DataSets, and customization
 * is read by table name. Company records are fetched by id or by filters, merged, updated and
 * deleted, and URLs can be checked.
 */
namespace Talrevan.Business.Application.Services
{
	using System;
	using System.Data;
	using Talrevan.Business.Application.Entities;
	using Talrevan.Security;

	/// <summary>
	/// Summary description for ICompanyService.
	/// </summary>
	public interface ICompanyService : IServiceInterface
	{
		void DeleteCompanyById(Guid companyId);
		DataSet GetLookUp(string tableName);
		DataSet SaveLookUp(DataSet data);
		CustomizeData GetCustomize(string tableName);
		CompanyData GetCompanyById(Guid companyId);
        CompanyData GetAllCompany(string Keyword, string StartDate, string EndDate, string Category, string Province, string City, string FromWeb);
        /// <summary>
        /// Takes the same string filters as GetAllCompany plus pageSize and currentPageIndex.
        /// recordCounter is passed by reference, so a count can come back with the page.
        /// </summary>
        CompanyData GetCompanys(string Keyword, string StartDate, string EndDate, string Category, string Province, string City, string FromWeb, int pageSize, int currentPageIndex, ref int recordCounter);
		int Merge(CompanyData data);
		void Update(CompanyData data);
		bool CheckUrl(string url);
	}
}
