using System;
using System.Data;
using System.Web.Services;
using System.Web.Services.Protocols;
using Talrevan.Business.Application.Entities;
using Talrevan.Business.Application.Logic;
using Talrevan.Business.Application.Services;

namespace Talrevan.Business.WebServices
{
	/// <summary>
	/// Company records, look-ups and customizations; hands each call on to CompanyService.
	/// </summary>
	[WebService(Namespace = ServiceInterfaces.CompanyNamespace)]
	public class CompanyWebService : SignInWebService
	{
		/// <summary>
		/// Each instance of this web service makes its own CompanyService.
		/// </summary>
		private CompanyService service = new CompanyService();

		[WebMethod, SoapHeader("AuthenticationHeaderValue")]
		public void DeleteCompanyById(Guid companyId)
		{
			Call(() => service.DeleteCompanyById(companyId));
		}

		[WebMethod, SoapHeader("AuthenticationHeaderValue")]
		public DataSet GetLookUp(string tableName)
		{
			return Call(() => service.GetLookUp(tableName));
		}

		[WebMethod, SoapHeader("AuthenticationHeaderValue")]
		public bool CheckUrl(string url)
		{
			return Call(() => service.CheckUrl(url));
		}

		[WebMethod, SoapHeader("AuthenticationHeaderValue")]
		public DataSet SaveLookUp(DataSet data)
		{
			return Call(() => service.SaveLookUp(data));
		}

		[WebMethod, SoapHeader("AuthenticationHeaderValue")]
		public CustomizeData GetCustomize(string tableName)
		{
			return Call(() => service.GetCustomize(tableName));
		}

		[WebMethod, SoapHeader("AuthenticationHeaderValue")]
		public void Update(CompanyData data)
		{
			Call(() => service.Update(data));
		}

		[WebMethod, SoapHeader("AuthenticationHeaderValue")]
		public int Merge(CompanyData data)
		{
			return Call(() => service.Merge(data));
		}

		/// <summary>
		/// Parameter names become the element names of the SOAP request, so renaming Keyword or any
		/// other parameter changes what clients must send.
		/// </summary>
		[WebMethod, SoapHeader("AuthenticationHeaderValue")]
		public CompanyData GetCompanys(string Keyword, string StartDate, string EndDate, string Category, string Province, string City, string FromWeb, int pageSize, int currentPageIndex, ref int recordCounter)
		{
			// The count goes through a local because a lambda cannot capture the ref parameter;
			// recordCounter is written back only if Call returns.
			int count = recordCounter;
			CompanyData result = Call(() => service.GetCompanys(Keyword, StartDate, EndDate, Category, Province, City, FromWeb, pageSize, currentPageIndex, ref count));
			recordCounter = count;
			return result;
		}

		[WebMethod, SoapHeader("AuthenticationHeaderValue")]
		public CompanyData GetAllCompany(string Keyword, string StartDate, string EndDate, string Category, string Province, string City, string FromWeb)
		{
			// This takes the same filters as GetCompanys but has no paging and no record count.
			return Call(() => service.GetAllCompany(Keyword, StartDate, EndDate, Category, Province, City, FromWeb));
		}

		[WebMethod, SoapHeader("AuthenticationHeaderValue")]
		public CompanyData GetCompanyById(Guid companyId)
		{
			return Call(() => service.GetCompanyById(companyId));
		}

		/// <summary>
		/// Not on ICompanyService; the proxy calls it, CompanyBC answers it.
		/// </summary>
		[WebMethod, SoapHeader("AuthenticationHeaderValue")]
		public CompanyData GetCompanyByUrl(string url)
		{
			// This goes straight to the static CompanyBC, and the service field plays no part.
			return Call(() => CompanyBC.GetCompanyByUrl(url));
		}
	}
}
