namespace Talrevan.Business.Application.Services
{
	using	System;
	using	System.Configuration;
	using	System.Data;
	using	System.Web.Services.Protocols;
	using	Talrevan.Security;
	using	Talrevan.Utils;
	using	Talrevan.Business.Application.Entities;
	using	Talrevan.Business.Registe;

	/// <summary>
	/// Adapts a <see cref="Talrevan.Business.Registe.RegisteWebService"/> service implementation to present this web service as an application service.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	public class RegisteServiceAdapter : WebServiceAdapter, IRegisteWebService
	{
		/// <summary>
		/// Constructs a <see cref="RegisteServiceAdapter"/> object.
		/// </summary>
		public RegisteServiceAdapter() : base()
		{
			// The endpoint comes from the application settings key named after the Registe proxy
			// type.
			this.WebService = new Talrevan.Business.Registe.RegisteWebService();
			this.WebService.Url = ConfigurationSettings.AppSettings["Talrevan.Business.Registe.RegisteWebService"];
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

		protected Talrevan.Business.Registe.RegisteWebService Service
		{
			get
			{
				return this.WebService as Talrevan.Business.Registe.RegisteWebService;
			}
		}
		//============================================================
		//<methods>
		//============================================================
		protected override void PrepareServiceForCustomAuthentication(CallerCredentials credentials)
		{
			// The base preparation runs first; with null credentials the previous header, if any,
			// remains.
			base.PrepareServiceForCustomAuthentication(credentials);
			if ( credentials != null )
			{
				this.Service.AuthenticationHeaderValue = new Talrevan.Business.Registe.AuthenticationHeader();
				this.Service.AuthenticationHeaderValue.AuthenticationName = credentials.Name;
				this.Service.AuthenticationHeaderValue.AuthenticationOrganizationCode = credentials.OrganizationCode;
				this.Service.AuthenticationHeaderValue.AuthenticationPassword = credentials.Password;
			}
		}
		//============================================================
		//<public>
		//============================================================
		public byte[] GetValidateImage ()
		{
			try
			{
				// The image bytes are passed straight to the caller; this adapter does not
				// interpret them.
				return this.Service.GetValidateImage ();
			}
			catch (SoapException e)
			{
				throw ExceptionUtils.DeserializeSoapException(e);
			} // try
		} // GetValidateImage
		public void RegisteNewUser( Talrevan.Business.Application.Entities.RegisterUserData users, String validateCode)
		{
			try
			{
				Talrevan.Business.Registe.RegisterUserData serviceInput = new Talrevan.Business.Registe.RegisterUserData();
				// Error mode makes registration fail locally when the local RegisterUserData has a
				// table or column the service type lacks.
				serviceInput.Merge (users, false, System.Data.MissingSchemaAction.Error);
				// The validation code is sent alongside the user data so the service can check it.
				this.Service.RegisteNewUser( serviceInput,validateCode);
			}
			catch (SoapException e)
			{
				throw ExceptionUtils.DeserializeSoapException(e);
			} // try
		} // RegisteNewUser
	}
}
