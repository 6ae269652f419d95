/*
 * Holds the SOAP client proxy for derived adapters and, through PrepareAdapter, sets it up for an
 * authentication model chosen by AuthenticationServices.AuthenticationModel. The models are custom
 * SOAP headers supplied by the derived class, the default Windows credentials, or a WSE username
 * token with a signature. Derived constructors assign WebService, and PrepareAdapter must come
 * after that, since its setup steps dereference the proxy.
 */
using System;
using System.Net;
using System.Web;
using System.Web.UI;
using System.Web.SessionState;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Configuration;
using System.Diagnostics;
using Microsoft.Web.Services;
using Microsoft.Web.Services.Security;
using Talrevan.Security;
using Talrevan.Business.Security;
using Talrevan.Utils;

namespace Talrevan.Business
{
	/// <summary>
	/// Web 服务适配器的基类，按照认证模型为服务调用准备超时与认证信息。
	/// </summary>
	[DebuggerStepThrough()]
	public abstract class WebServiceAdapter
	{
		#region 属性与变量

		private const string SessionTicketKey = "SESSION-TICKET";
		private const string DefaultWebServiceTimeoutKey = "DefaultWebServiceTimeout";

		private SoapHttpClientProtocol service = null;
		protected string m_Ticket = string.Empty;

		/// <summary>
		/// Reports the same SandBox.UnmanagedCode flag that PrepareAdapter branches on.
		/// </summary>
		protected bool CanDoWse
		{
			get
			{
				return SandBox.UnmanagedCode;
			}
		}

		public SoapHttpClientProtocol WebService
		{
			get
			{
				return this.service;
			}
			set
			{
				this.service = value;
			}
		}
		#endregion

		
		#region 构造函数、析构函数

		public WebServiceAdapter()
		{
		}

		#endregion

		#region 方法

		/// <summary>
		/// Empty in the base; derived adapters override it to write credentials into their own
		/// proxy's header type.
		/// </summary>
		protected virtual void PrepareServiceForCustomAuthentication(CallerCredentials credentials)
		{
		}

		/// <summary>
		/// When SandBox.UnmanagedCode is true, the model is honored as configured, and a model
		/// outside the three cases leaves credentials unset. When it is false, WSE is never used:
		/// Windows stays Windows, and every other model, WSE included, falls back to custom
		/// headers.
		/// </summary>
		public virtual void PrepareAdapter(CallerCredentials credentials)
		{
			this.PrepareServiceForDebug();
			if (SandBox.UnmanagedCode)
			{
				switch (AuthenticationServices.AuthenticationModel)
				{
					case AuthenticationModelOptions.Custom:
						this.PrepareServiceForCustomAuthentication(credentials);
						return;

					case AuthenticationModelOptions.Windows:
						this.PrepareServiceForWindowsAuthentication(credentials);
						return;

					case AuthenticationModelOptions.WSE:
						this.PrepareServiceForWSEAuthentication(credentials);
						return;
				}
			}
			else
			{
				switch (AuthenticationServices.AuthenticationModel)
				{
					case AuthenticationModelOptions.Windows:
						this.PrepareServiceForWindowsAuthentication(credentials);
						break;

					default:
						this.PrepareServiceForCustomAuthentication(credentials);
						break;
				}
			}
		}

		/// <summary>
		/// Conditional("DEBUG") removes calls to this method from builds without the DEBUG symbol,
		/// so those builds keep the proxy's own timeout. The setting is in milliseconds; when it is
		/// absent the timeout becomes 600000, ten minutes, and a non-numeric value makes
		/// Convert.ToInt32 throw.
		/// </summary>
		[Conditional("DEBUG")]
		private void PrepareServiceForDebug()
		{
			if (ConfigurationSettings.AppSettings[DefaultWebServiceTimeoutKey] != null)
				this.service.Timeout = Convert.ToInt32(ConfigurationSettings.AppSettings[DefaultWebServiceTimeoutKey]);
			else
				this.service.Timeout = 600000;
		}

		/// <summary>
		/// The credentials argument is ignored; the proxy authenticates with the current security
		/// context.
		/// </summary>
		private void PrepareServiceForWindowsAuthentication(CallerCredentials credentials)
		{
				this.service.Credentials = CredentialCache.DefaultCredentials;
		}

		/// <summary>
		/// With null credentials, or a null name or password, nothing is attached and the request
		/// goes out without a WSE token.
		/// </summary>
		private void PrepareServiceForWSEAuthentication(CallerCredentials credentials)
		{
			// ** WSE
			if ((credentials != null) && (credentials.Name != null) && (credentials.Password != null))
			{
				string ID						= credentials.Name;
				string password					= credentials.Password;

				// generate a token containing username
				UsernameToken token				= new UsernameToken(ID, password, PasswordOption.SendHashed);
				// The cast needs the proxy to derive from WebServicesClientProtocol; token,
				// signature and timestamp are set on the request context sent with the proxy's
				// next call.
				SoapContext requestContext		= (this.service as WebServicesClientProtocol).RequestSoapContext;
        
				// attach this token as a 'security token' to the soap header
				requestContext.Security.Tokens.Add(token);

				// The signature is built from the same username token, so the message is signed
				// using that user's credentials.
				Signature signature				= new Signature(token);
				requestContext.Security.Elements.Add(signature);

				// set the time-to-live for service request message 
				// floating slidetime of SOAP message
				// Specify Time To Live (1 min = 60,000 ms) for requesting message
				requestContext.Timestamp.Ttl	= 60000;
			}
		}
		#endregion
	}
}
