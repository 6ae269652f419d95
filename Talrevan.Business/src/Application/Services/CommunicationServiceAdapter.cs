/*
 * Forwards phone-call, SMS and fax requests to the communication web service through its generated
 * SOAP proxy, implementing ICommunicationService. The constructor creates the proxy and reads its
 * URL from configuration, and PrepareServiceForCustomAuthentication fills the proxy's
 * authentication header from caller credentials. Each method passes its arguments through
 * unchanged and returns nothing, so failure shows only as an exception; SOAP faults are converted
 * by ExceptionUtils and other exceptions propagate as thrown.
 */
using Talrevan.Utils;
using System.Diagnostics;
using Talrevan.Business.Application.Entities;
using System.Configuration;
using Talrevan.Security;


namespace Talrevan.Business.Application.Services
{
	/// <summary>
	/// 通信（电话、短信、传真）Web 服务的适配器。
	/// </summary>
	[DebuggerStepThrough()]
	public class CommunicationServiceAdapter : WebServiceAdapter, ICommunicationService
	{
		#region 构造函数、析构函数

		public CommunicationServiceAdapter() : base()
		{
			// The URL key is the proxy's full type name, the same scheme
			// AuthenticationServiceAdapter uses.
			WebService								= new Talrevan.Business.Communication.CommunicationWebService();
			this.WebService.Url						= ConfigurationSettings.AppSettings["Talrevan.Business.Communication.CommunicationWebService"];
		}
		#endregion


		#region 方法
		protected Talrevan.Business.Communication.CommunicationWebService Service
		{
			get
			{
				return this.WebService as Talrevan.Business.Communication.CommunicationWebService;
			}
		}
		protected override void PrepareServiceForCustomAuthentication(CallerCredentials credentials)
		{
			base.PrepareServiceForCustomAuthentication(credentials);
			if ((credentials != null))
			{
				// The header type is the one generated for the communication proxy, so it is built
				// here rather than shared with other adapters; null credentials leave any existing
				// header untouched.
				Service.AuthenticationHeaderValue						= new Talrevan.Business.Communication.AuthenticationHeader();
				Service.AuthenticationHeaderValue.AuthenticationName	= credentials.Name;
				Service.AuthenticationHeaderValue.AuthenticationOrganizationCode = credentials.OrganizationCode;
				Service.AuthenticationHeaderValue.AuthenticationPassword = credentials.Password;
			}
		}

        public void PhoneCall(string myPhone, string destinationPhoneNumber)
		{
			try
			{
                #region 请求业务逻辑方法处理业务请求, 处理请求前先检查客户端提供证书

                this.Service.PhoneCall(myPhone, destinationPhoneNumber);

                #endregion
			}
			catch (System.Web.Services.Protocols.SoapException se)
			{
				throw ExceptionUtils.DeserializeSoapException(se);
			}
		}

        public void SendSMS(string receiverMobile, string message)
		{
			try
			{
				#region 请求业务逻辑方法处理业务请求, 处理请求前先检查客户端提供证书

				this.Service.SendSMS(receiverMobile, message);

				#endregion
			}
			catch (System.Web.Services.Protocols.SoapException se)
			{
				throw ExceptionUtils.DeserializeSoapException(se);
			}
		}

        /// <summary>
        /// file is handed to the service as a string without being read or checked here.
        /// </summary>
        public void SendFax(string receiverFax, string file)
		{
			try
			{
				#region 请求业务逻辑方法处理业务请求, 处理请求前先检查客户端提供证书

                this.Service.SendFax(receiverFax, file);

				#endregion
			}
			catch (System.Web.Services.Protocols.SoapException se)
			{
				throw ExceptionUtils.DeserializeSoapException(se);
			}
		}
		#endregion


	}
}
