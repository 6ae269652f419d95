/*
 * Declares the communication contract: sending a fax file, sending an SMS to a mobile number, and
 * placing a phone call between two numbers.
 */
namespace Talrevan.Business.Application.Services
{
	using Talrevan.Business.Application.Entities;
	using Talrevan.Security;
	
	/// <summary>
	/// Summary description for ICommunicationService.
	/// </summary>
	public interface ICommunicationService : IServiceInterface
	{
		void SendFax(string receiverFax, string file);
		void PhoneCall(string myPhone, string destinationPhoneNumber);
		void SendSMS(string mobilePhone, string message);
	}
}
