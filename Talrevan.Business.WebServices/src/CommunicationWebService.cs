using System.Web.Services;
using System.Web.Services.Protocols;
using Talrevan.Business.Application.Services;

namespace Talrevan.Business.WebServices
{
	/// <summary>
	/// Fax, SMS and phone calls through the user's paid services; hands each call on to
	/// CommunicationService.
	/// </summary>
	[WebService(Namespace = ServiceInterfaces.CommunicationNamespace)]
	public class CommunicationWebService : SignInWebService
	{
		/// <summary>
		/// Each instance of this web service makes its own CommunicationService.
		/// </summary>
		private CommunicationService service = new CommunicationService();

		[WebMethod, SoapHeader("AuthenticationHeaderValue")]
		public void SendFax(string receiverFax, string file)
		{
			// All three methods are void, so the caller gets no result value to check.
			Call(() => service.SendFax(receiverFax, file));
		}

		[WebMethod, SoapHeader("AuthenticationHeaderValue")]
		public void PhoneCall(string myPhone, string destinationPhoneNumber)
		{
			Call(() => service.PhoneCall(myPhone, destinationPhoneNumber));
		}

		[WebMethod, SoapHeader("AuthenticationHeaderValue")]
		public void SendSMS(string mobilePhone, string message)
		{
			Call(() => service.SendSMS(mobilePhone, message));
		}
	}
}
