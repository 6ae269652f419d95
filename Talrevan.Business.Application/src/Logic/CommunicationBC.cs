/*
 * Sends SMS messages and starts phone calls through an HTTP service. The public methods take the
 * user's service id from the request identity; the Launch methods build a GET query with the
 * service URL from AppSettings; VisitWebPageByGet sends it, optionally through a proxy.
 */
using System;
using System.Net;
using System.IO;
using System.Text;
using System.Web;
using Talrevan.Business.Application.Data;
using Talrevan.Business.Application.Entities;
using Talrevan.Business.Application.Exceptions;
using Talrevan.Security;
using Talrevan.Business.Security;
using BusinessExceptions = Talrevan.Business.Application.Exceptions;
namespace Talrevan.Business.Application.Logic
{
	/// <summary>
	/// CommunicationBC 业务逻辑处理组件。
	/// </summary>
	public class CommunicationBC
	{
		static public void SendSMS(String mobilePhone,String message)
		{
			// Needs a current HttpContext whose identity is a UserIdentity; any other identity
			// type makes this cast throw InvalidCastException.
			UserIdentity identity=(UserIdentity)HttpContext.Current.User.Identity;
			// An empty service id means the user has no SMS service, so nothing is sent.
			if (identity.SMSServiceId.Length==0)
				throw new SMSServiceNotRegisteException();
			LaunchSMS(identity.SMSServiceId, mobilePhone,message);
		}
		static public void SendFax(String receiverFax,String file)
		{

		}
		static public void PhoneCall(String myPhone,String destinationPhoneNumber)
		{
			UserIdentity identity=(UserIdentity)HttpContext.Current.User.Identity;
			if (identity.PhoneCallServiceId.Length==0)
				throw new PhoneCallServiceNotRegisteException();
			
			LaunchPhoneCall(myPhone,identity.PhoneCallServiceId, destinationPhoneNumber);
		}
		static protected void LaunchPhoneCall(String myPhone,String phoneCallServiceId, String destinationPhoneNumber)
		{
			// Only the service id is passed as given; the phone numbers are URL-encoded.
			string query="query_type=2&adcall_no="+phoneCallServiceId+"&initiative_phone="+HttpUtility.UrlEncode(myPhone)+"&passive_phone="+HttpUtility.UrlEncode(destinationPhoneNumber);
			string url=System.Configuration.ConfigurationSettings.AppSettings["Talrevan.Business.Application.CommunicationService.PhoneCallService.Url"];
			url=url+"?"+query;
			// The bare catch replaces any exception from building or sending the request, such as
			// a bad URL, with a service-unavailable exception that carries no inner detail.
			try
			{
				VisitWebPageByGet(url);
			}
			catch
			{
				throw new PhoneCallServiceUnAvailableException();	
			}
		}
		static protected void LaunchSMS(String smsServiceId, String mobilePhone,String message)
		{
			// The message is encoded with Encoding.Default, the system code page, while the phone
			// number uses UrlEncode's UTF-8 default; a space becomes a plus sign in both.
			string query="query_type=3&adcall_no="+smsServiceId+"&sms_msg="+HttpUtility.UrlEncode(message,Encoding.Default)+"&sms_mobile="+HttpUtility.UrlEncode(mobilePhone);
			string url=System.Configuration.ConfigurationSettings.AppSettings["Talrevan.Business.Application.CommunicationService.SMSService.Url"];
			url=url+"?"+query;
			try
			{
				VisitWebPageByGet(url);
			}
			catch
			{
				throw new PhoneCallServiceUnAvailableException();	
			}
		}
		static protected string VisitWebPageByGet(String url)
		{
			System.IO.Stream stream = null;
			System.IO.StreamReader sr = null;
			System.Net.HttpWebResponse myHttpWebResponse = null;			
			System.Net.HttpWebRequest myWebRequest= null;
			
			// The dontEscape flag tells Uri the string is already escaped, so the encoded query
			// values are not escaped twice.
			System.Uri myUri =new Uri(url,true);								
			myWebRequest =System.Net.WebRequest.Create(myUri) as HttpWebRequest;
			
			if (UserSettings.Instance.IsProxy)
			{
				// int.Parse throws FormatException if the configured port is not a whole number.
				System.Net.WebProxy myProxy = new WebProxy(UserSettings.Instance.ProxyServer ,int.Parse(UserSettings.Instance.ProxyServerPort));
				myProxy.BypassProxyOnLocal =true;
				myProxy.Credentials = new System.Net.NetworkCredential(UserSettings.Instance.ProxyUserName, UserSettings.Instance.ProxyPassword);
				myWebRequest.Proxy=myProxy;
			}
			
			myWebRequest.AllowAutoRedirect= true;
			myWebRequest.UserAgent ="Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; SV1; .NET CLR 1.1.4322)";
			myWebRequest.Method="GET";
			myWebRequest.KeepAlive =true;
			
			myHttpWebResponse =myWebRequest.GetResponse() as HttpWebResponse;
			stream =myHttpWebResponse.GetResponseStream();
			// The body is always decoded as GB2312 whatever the response headers say; callers in
			// this class ignore the returned text.
			sr=new StreamReader(stream,Encoding.GetEncoding("GB2312"));
			return sr.ReadToEnd();
		}
	}
}
