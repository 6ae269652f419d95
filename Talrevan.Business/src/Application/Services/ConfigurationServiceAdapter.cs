/*
 * Wraps a generated SOAP client for configuration and target-web operations behind
 * IConfigurationService. The constructor creates the client and takes its endpoint from
 * appSettings. Every public method goes through the Service cast, forwards its arguments, and
 * turns a SoapException into the exception from ExceptionUtils.DeserializeSoapException.
 * TargetWebData results and UserWebData input cross between proxy and entity classes by
 * DataSet.Merge with MissingSchemaAction.Ignore, so schema differences are dropped rather than
 * raised.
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
	using	Talrevan.Business.Configuration;
	using	System.Xml;

	/// <summary>
	/// Adapts a <see cref="Talrevan.Business.Configuration.ConfigurationWebService"/> service implementation to present this web service as an application service.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	public class ConfigurationServiceAdapter : WebServiceAdapter, IConfigurationService
	{
		/// <summary>
		/// Constructs a <see cref="ConfigurationServiceAdapter"/> object.
		/// </summary>
		public ConfigurationServiceAdapter() : base()
		{
			this.WebService = new Talrevan.Business.Configuration.ConfigurationWebService();
			// The key is the proxy's full type name; a missing key leaves Url null.
			this.WebService.Url = ConfigurationSettings.AppSettings["Talrevan.Business.Configuration.ConfigurationWebService"];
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

		protected Talrevan.Business.Configuration.ConfigurationWebService Service
		{
			get
			{
				// The "as" cast gives null instead of throwing if WebService were replaced by
				// another client type.
				return this.WebService as Talrevan.Business.Configuration.ConfigurationWebService;
			}
		}
		//============================================================
		//<methods>
		//============================================================
		protected override void PrepareServiceForCustomAuthentication(CallerCredentials credentials)
		{
			base.PrepareServiceForCustomAuthentication(credentials);
			// Null credentials skip the header, leaving any header set by an earlier call in
			// place.
			if ( credentials != null )
			{
				this.Service.AuthenticationHeaderValue = new Talrevan.Business.Configuration.AuthenticationHeader();
				this.Service.AuthenticationHeaderValue.AuthenticationName = credentials.Name;
				this.Service.AuthenticationHeaderValue.AuthenticationOrganizationCode = credentials.OrganizationCode;
				this.Service.AuthenticationHeaderValue.AuthenticationPassword = credentials.Password;
			}
		}
		//============================================================
		//<public>
		//============================================================
		public Talrevan.Business.Application.Entities.TargetWebData GetAvailableTargetWebByUserId()
		{
			try
			{
				Talrevan.Business.Configuration.TargetWebData targetWebData = this.Service.GetAvailableTargetWebByUserId();
				Talrevan.Business.Application.Entities.TargetWebData result = new Talrevan.Business.Application.Entities.TargetWebData();
				// Ignore discards returned tables or columns the entity class lacks; result is
				// new, so preserveChanges false changes nothing.
				result.Merge(targetWebData, false, System.Data.MissingSchemaAction.Ignore);
				return result;
			}
			catch (SoapException e)
			{
				// Only SoapException is translated; other exceptions leave the method unchanged.
				throw ExceptionUtils.DeserializeSoapException(e);
			} // try
		} // GetAvailableTargetWebByUserId
		public Talrevan.Business.Application.Entities.TargetWebData GetMoreTargetWeb ()
		{
			try
			{
				Talrevan.Business.Configuration.TargetWebData targetWebData = this.Service.GetMoreTargetWeb ();
                Talrevan.Business.Application.Entities.TargetWebData result = new Talrevan.Business.Application.Entities.TargetWebData();
				result.Merge(targetWebData, false, System.Data.MissingSchemaAction.Ignore);
				return result;
			}
			catch (SoapException e)
			{
				throw ExceptionUtils.DeserializeSoapException(e);
			} // try
		} // GetMoreTargetWeb
		public void SaveUserWeb ( Talrevan.Business.Application.Entities.UserWebData data )
		{
			try
			{
				Talrevan.Business.Configuration.UserWebData serviceInput = new Talrevan.Business.Configuration.UserWebData();
				// Outgoing data uses Ignore here, unlike the Error used by the company adapter's
				// Update: entity columns the proxy schema lacks are dropped silently and the
				// request still goes out.
				serviceInput.Merge (data, false, System.Data.MissingSchemaAction.Ignore);
				this.Service.SaveUserWeb( serviceInput );
			}
			catch (SoapException e)
			{
				throw ExceptionUtils.DeserializeSoapException(e);
			} // try
		} // SaveUserWeb
		public Talrevan.Business.Application.Entities.TargetWebData GetAllAvailableTargetWeb ( string keyword, string category )
		{
			try
			{
				Talrevan.Business.Configuration.TargetWebData serviceResult = this.Service.GetAllAvailableTargetWeb (keyword, category);
                Talrevan.Business.Application.Entities.TargetWebData result = new Talrevan.Business.Application.Entities.TargetWebData();
				result.Merge(serviceResult, false, System.Data.MissingSchemaAction.Ignore);
				return result;
			}
			catch (SoapException e)
			{
				throw ExceptionUtils.DeserializeSoapException(e);
			} // try
		} // GetAllAvailableTargetWeb
		public void BuyTargetWeb ( Guid webId)
		{
			try
			{
				// Only the id is sent and nothing is returned, so success shows only as no
				// exception.
				this.Service.BuyTargetWeb (webId);
			}
			catch (SoapException e)
			{
				throw ExceptionUtils.DeserializeSoapException(e);
			} // try
		} // BuyTargetWeb
		public System.Xml.XmlNode GetConfigurationByTargetWebId ( Guid id )
		{
			try
			{
				// The XML node is returned as the proxy gives it, with no conversion into an
				// entity class.
				return this.Service.GetConfigurationByTargetWebId (id);
			}
			catch (SoapException e)
			{
				throw ExceptionUtils.DeserializeSoapException(e);
			} // try
		} // GetConfigurationByTargetWebId
	}
}
