/*
 * Wraps a generated SOAP client for company operations so callers can use it through
 * ICompanyService. The constructor creates the client and reads its endpoint from appSettings, and
 * the Service property casts that stored client back to its concrete type on every call. Each
 * public method forwards its arguments. Typed DataSets cross between the proxy's classes and the
 * same-named application entity classes by DataSet.Merge. A SoapException becomes whatever
 * exception ExceptionUtils.DeserializeSoapException returns. Custom authentication puts the
 * caller's name, organization code and password into an AuthenticationHeader held on the client.
 */
namespace Talrevan.Business.Application.Services
{
	using	System;
	using	System.Configuration;
	using	System.Data;
	using	System.Web.Services.Protocols;
	using	Talrevan.Security;
	using	Talrevan.Utils;
	using	Talrevan.Business.Application.Entities;
	using	Talrevan.Business.Company;

	/// <summary>
	/// Adapts a <see cref="Talrevan.Business.Company.CompanyWebService"/> service implementation to present this web service as an application service.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	public class CompanyServiceAdapter : WebServiceAdapter, ICompanyService
	{
		/// <summary>
		/// Constructs a <see cref="CompanyServiceAdapter"/> object.
		/// </summary>
		public CompanyServiceAdapter() : base()
		{
			this.WebService = new Talrevan.Business.Company.CompanyWebService();
			// The appSettings key is the proxy's full type name; if the key is absent, the indexer
			// yields null and Url is set to null.
			this.WebService.Url = ConfigurationSettings.AppSettings["Talrevan.Business.Company.CompanyWebService"];
		}
		//============================================================
		//<protected>
		//============================================================

		// NOTE: Protected members are made available for subclasses, and may 
		// also be used for testing within this code library. These members 
		// should not be made available to clients of a service, i.e. these 
		// members should never be marked with the WebMethod attribute.
		//============================================================
		//<properties>
		//============================================================

		protected Talrevan.Business.Company.CompanyWebService Service
		{
			get
			{
				// The "as" cast yields null rather than throwing if WebService holds another type,
				// so every call below would then fail on a null reference.
				return this.WebService as Talrevan.Business.Company.CompanyWebService;
			}
		}
		//============================================================
		//<methods>
		//============================================================
		protected override void PrepareServiceForCustomAuthentication(CallerCredentials credentials)
		{
			// The base preparation runs before the header is built, so whatever the base sets up
			// is already in place.
			base.PrepareServiceForCustomAuthentication(credentials);
			// With null credentials no header is assigned, so a header from an earlier call stays
			// on the client.
			if ( credentials != null )
			{
				// Each call builds a new header object, so values from earlier credentials never
				// mix with the new ones.
				this.Service.AuthenticationHeaderValue = new Talrevan.Business.Company.AuthenticationHeader();
				this.Service.AuthenticationHeaderValue.AuthenticationName = credentials.Name;
				this.Service.AuthenticationHeaderValue.AuthenticationOrganizationCode = credentials.OrganizationCode;
				this.Service.AuthenticationHeaderValue.AuthenticationPassword = credentials.Password;
			}
		}
		//============================================================
		//<public>
		//============================================================
		public bool CheckUrl(String url)
		{
			try
			{
				return this.Service.CheckUrl(url);
			}
			catch (SoapException e)
			{
				// Only SoapException is translated here; transport errors and all other exceptions
				// pass out unchanged.
				throw ExceptionUtils.DeserializeSoapException(e);
			}
		}
		
		public void DeleteCompanyById(Guid companyId)
		{
			try
			{
				this.Service.DeleteCompanyById(companyId);
			}
			catch (SoapException e)
			{
				throw ExceptionUtils.DeserializeSoapException(e);
			}
		}
		public DataSet GetLookUp ( string tableName )
		{
			try
			{
				return this.Service.GetLookUp (tableName);
			}
			catch (SoapException e)
			{
				throw ExceptionUtils.DeserializeSoapException(e);
			} // try
		} // GetLookUp
        public DataSet SaveLookUp(DataSet data)
        {
            try
            {
                return this.Service.SaveLookUp(data);
            }
            catch (SoapException e)
            {
                throw ExceptionUtils.DeserializeSoapException(e);
            }
        }
		public Talrevan.Business.Application.Entities.CustomizeData GetCustomize ( string tableName )
		{
			try
			{
				Talrevan.Business.Company.CustomizeData serviceResult = this.Service.GetCustomize (tableName);
				// The proxy's CompanyData-style classes cannot be returned directly, so the result
				// is copied into an empty entity of the matching application type.
				Talrevan.Business.Application.Entities.CustomizeData result = new Talrevan.Business.Application.Entities.CustomizeData();
				// Unlike the company getters, which use Ignore, this uses Error. A returned table
				// or column that the entity schema lacks makes Merge throw, and that exception is
				// not a SoapException, so it escapes the catch.
				result.Merge(serviceResult, false, System.Data.MissingSchemaAction.Error);
				return result;
			}
			catch (SoapException e)
			{
				throw ExceptionUtils.DeserializeSoapException(e);
			} // try
		} // GetCustomize


        public Talrevan.Business.Application.Entities.CompanyData GetCompanyById(Guid companyId)
        {
            try
            {
                Talrevan.Business.Company.CompanyData companyData = this.Service.GetCompanyById(companyId);
                Talrevan.Business.Application.Entities.CompanyData result = new Talrevan.Business.Application.Entities.CompanyData();
                // Ignore silently drops any returned table or column the entity class lacks.
                // preserveChanges false has no effect because result starts empty.
                result.Merge(companyData, false, System.Data.MissingSchemaAction.Ignore);
                return result;
            }
            catch (SoapException e)
            {
                throw ExceptionUtils.DeserializeSoapException(e);
            } // try
        } // GetCompanyById

        public Talrevan.Business.Application.Entities.CompanyData GetAllCompany(string keyword, string startDate,
                                           string endDate, string category, string province, string city,
                                           string fromWeb)
        {
            try
            {
                Talrevan.Business.Company.CompanyData companyData = this.Service.GetAllCompany(keyword, startDate, endDate, category,
                                                                      province, city, fromWeb);
                Talrevan.Business.Application.Entities.CompanyData result = new Talrevan.Business.Application.Entities.CompanyData();
                // Same conversion as GetCompanyById: the filtered result set is copied into a
                // fresh entity, dropping unknown schema parts.
                result.Merge(companyData, false, System.Data.MissingSchemaAction.Ignore);
                return result;
            }
            catch (SoapException e)
            {
                throw ExceptionUtils.DeserializeSoapException(e);
            } // try
        } // GetAllCompany

        public Talrevan.Business.Application.Entities.CompanyData GetCompanys(string keyword, string startDate,
                                    string endDate, string category, string province, string city, string fromWeb,
                                    int pageSize, int currentPageIndex, ref int recordCounter)
        {
            try
            {
                // recordCounter is passed by ref, so whatever count the service sends back
                // overwrites the caller's variable even though only one page of rows is returned.
                Talrevan.Business.Company.CompanyData companyData = this.Service.GetCompanys(keyword, startDate, endDate, category, province, city, fromWeb,
                                                               pageSize, currentPageIndex, ref recordCounter);
                Talrevan.Business.Application.Entities.CompanyData result = new Talrevan.Business.Application.Entities.CompanyData();
                result.Merge(companyData, false, System.Data.MissingSchemaAction.Ignore);
                return result;
            }
            catch (SoapException e)
            {
                throw ExceptionUtils.DeserializeSoapException(e);
            } // try
        } // GetCompanys
        public int Merge(Talrevan.Business.Application.Entities.CompanyData data)
        {
            try
            {
                Talrevan.Business.Company.CompanyData serviceInput = new Talrevan.Business.Company.CompanyData();
                // Outgoing data is copied with Error, so an entity column missing from the proxy
                // schema throws here before any request is sent.
                serviceInput.Merge (data, false, System.Data.MissingSchemaAction.Error);
                // The call is started asynchronously and then ended, so the server's result is
                // returned and its faults reach the SoapException handler.
                IAsyncResult ar = this.Service.BeginMerge( serviceInput, null, null );
                // EndMerge blocks until the response arrives and yields the integer the service
                // returned.
                return this.Service.EndMerge( ar );
            }
            catch (SoapException e)
            {
                throw ExceptionUtils.DeserializeSoapException(e);
            } // try
        } // Merge
        public void Update(Talrevan.Business.Application.Entities.CompanyData data)
        {
            try
            {
                Talrevan.Business.Company.CompanyData serviceInput = new Talrevan.Business.Company.CompanyData();
                // Same outgoing conversion as Merge, so schema mismatches stop the update before
                // the call.
                serviceInput.Merge (data, false, System.Data.MissingSchemaAction.Error);
                // Nothing comes back; success is known only by the absence of an exception.
                this.Service.Update( serviceInput );
            }
            catch (SoapException e)
            {
                throw ExceptionUtils.DeserializeSoapException(e);
            } // try
        } // Update
	}
}
