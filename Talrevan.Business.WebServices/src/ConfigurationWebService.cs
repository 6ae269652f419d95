using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;
using Talrevan.Business.Application.Entities;
using Talrevan.Business.Application.Services;

namespace Talrevan.Business.WebServices
{
	/// <summary>
	/// Target sites, the user's sites and their configurations; hands each call on to
	/// ConfigurationService.
	/// </summary>
	[WebService(Namespace = ServiceInterfaces.ConfigurationNamespace)]
	public class ConfigurationWebService : SignInWebService
	{
		private ConfigurationService service = new ConfigurationService();

		/// <summary>
		/// The XmlNode goes into the response as literal XML, not as an entity dataset.
		/// </summary>
		[WebMethod, SoapHeader("AuthenticationHeaderValue")]
		public XmlNode GetConfigurationByTargetWebId(Guid id)
		{
			return Call(() => service.GetConfigurationByTargetWebId(id));
		}

		/// <summary>
		/// The server's clock; the proxy sends no header for it.
		/// </summary>
		[WebMethod]
		public DateTime GetCurrentTime()
		{
			// There is no SoapHeader and no Call, so this runs without any sign-in data.
			// DateTime.Now is the server's local time, not UTC.
			return DateTime.Now;
		}

		[WebMethod, SoapHeader("AuthenticationHeaderValue")]
		public TargetWebData GetAvailableTargetWebByUserId()
		{
			return Call(() => service.GetAvailableTargetWebByUserId());
		}

		[WebMethod, SoapHeader("AuthenticationHeaderValue")]
		public TargetWebData GetMoreTargetWeb()
		{
			return Call(() => service.GetMoreTargetWeb());
		}

		[WebMethod, SoapHeader("AuthenticationHeaderValue")]
		public void SaveUserWeb(UserWebData data)
		{
			Call(() => service.SaveUserWeb(data));
		}

		[WebMethod, SoapHeader("AuthenticationHeaderValue")]
		public TargetWebData GetAllAvailableTargetWeb(string keyword, string category)
		{
			return Call(() => service.GetAllAvailableTargetWeb(keyword, category));
		}

		[WebMethod, SoapHeader("AuthenticationHeaderValue")]
		public void BuyTargetWeb(Guid webId)
		{
			// Only the web id is sent.
			Call(() => service.BuyTargetWeb(webId));
		}
	}
}
