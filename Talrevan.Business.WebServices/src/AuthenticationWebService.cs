using System.Web.Services;
using System.Web.Services.Protocols;
using Talrevan.Business.Application.Entities;
using Talrevan.Business.Application.Services;
using Talrevan.Business.Configuration.Entities;

namespace Talrevan.Business.WebServices
{
	/// <summary>
	/// Sign-in, activation and password endpoint; hands each call on to AuthenticationService.
	/// </summary>
	[WebService(Namespace = ServiceInterfaces.AuthenticationNamespace)]
	public class AuthenticationWebService : SignInWebService
	{
		/// <summary>
		/// Each instance of this web service makes its own AuthenticationService.
		/// </summary>
		private AuthenticationService service = new AuthenticationService();

		/// <summary>
		/// The SoapHeader string must name a header member that this class inherits, since it is
		/// looked up by name.
		/// </summary>
		[WebMethod, SoapHeader("AuthenticationHeaderValue")]
		public CompanyData GetCompanyByUrl(string url)
		{
			return Call(() => service.GetCompanyByUrl(url));
		}

		[WebMethod, SoapHeader("AuthenticationHeaderValue")]
		public IndustryData GetIndustrys(string parentId, int depth)
		{
			return Call(() => service.GetIndustrys(parentId, depth));
		}

		[WebMethod, SoapHeader("AuthenticationHeaderValue")]
		public CompanyData GetCompanys(string queryString, ref int recordCount)
		{
			// A lambda cannot capture a ref parameter, so the count goes through a local and is
			// copied back afterwards.
			int count = recordCount;
			CompanyData result = Call(() => service.GetCompanys(queryString, ref count));
			// This runs only when Call returns; if it throws, the caller's recordCount keeps the
			// value it sent.
			recordCount = count;
			return result;
		}

		[WebMethod, SoapHeader("AuthenticationHeaderValue")]
		public AuthenticationData GetAuthenticationDataByName(string userName, string organizationCode)
		{
			return Call(() => service.GetAuthenticationDataByName(userName, organizationCode));
		}

		[WebMethod, SoapHeader("AuthenticationHeaderValue")]
		public bool ChangePassword(string password)
		{
			return Call(() => service.ChangePassword(password));
		}

		[WebMethod, SoapHeader("AuthenticationHeaderValue")]
		public void UpdateSignInCounter()
		{
			Call(() => service.UpdateSignInCounter());
		}

		[WebMethod, SoapHeader("AuthenticationHeaderValue")]
		public void Activate(string userName, string newPassword, string activateCode)
		{
			// Activate, GetActivateStatus and AuthenticateUser go through Anonymous rather than
			// Call, unlike every other method here.
			Anonymous(() => service.Activate(userName, newPassword, activateCode));
		}

		[WebMethod, SoapHeader("AuthenticationHeaderValue")]
		public bool GetActivateStatus(string userName)
		{
			return Anonymous(() => service.GetActivateStatus(userName));
		}

		[WebMethod, SoapHeader("AuthenticationHeaderValue")]
		public AuthenticationData AuthenticateUser(string userName, string password, string organizationCode)
		{
			return Anonymous(() => service.AuthenticateUser(userName, password, organizationCode));
		}
	}
}
