/*
 * Forwards each call to the matching static CommunicationBC method, so SMS and phone calls depend
 * on the current web request's user identity.
 */
using System;
using Talrevan.Business.Application.Entities;
using Talrevan.Business.Application.Logic;

namespace Talrevan.Business.Application.Services
{
	/// <summary>
	/// 通讯服务
	/// </summary>
	public class CommunicationService : ICommunicationService
	{
		public CommunicationService()
		{
		}

		public void SendFax(String receiverFax,String file)
		{
			CommunicationBC.SendFax(receiverFax,file);
		}
		public void SendSMS(String mobilePhone,String message)
		{
			CommunicationBC.SendSMS(mobilePhone,message);
		}
		public void PhoneCall(String myPhone,String destinationPhoneNumber)
		{
			CommunicationBC.PhoneCall(myPhone,destinationPhoneNumber);
		}
	}
}
