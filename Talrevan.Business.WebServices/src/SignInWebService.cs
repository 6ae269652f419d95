using System;
using System.Data;
using System.Security.Principal;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;
using Talrevan.Business.Application.Agents;
using Talrevan.Business.Configuration.Entities;
using Talrevan.Security;

namespace Talrevan.Business.WebServices
{
	/// <summary>
	/// The header every proxy sends. It has no namespace of its own, so each service reads it in
	/// its own XML namespace, as the proxies write it.
	/// </summary>
	public class AuthenticationHeader : SoapHeader
	{
		public string AuthenticationName;
		public string AuthenticationPassword;
		public string AuthenticationOrganizationCode;
		public string AuthenticationTicket;
	}

	/// <summary>
	/// Base of the endpoints: signs in the caller named by the header and turns server exceptions
	/// into the fault that ExceptionUtils.DeserializeSoapException reads back.
	/// </summary>
	public abstract class SignInWebService : WebService
	{
		public AuthenticationHeader AuthenticationHeaderValue;

		/// <summary>
		/// Runs a call for the signed-in caller: a wrong password, an unactivated, locked or
		/// prohibited account is refused before the call runs.
		/// </summary>
		protected T Call<T>(Func<T> call)
		{
			return Anonymous(delegate
			{
				SignIn();
				return call();
			});
		}

		protected void Call(Action call)
		{
			Call(delegate { call(); return 0; });
		}

		/// <summary>
		/// Runs a call that needs no signed-in caller (sign-in itself, activation, registration).
		/// </summary>
		protected T Anonymous<T>(Func<T> call)
		{
			try
			{
				return call();
			}
			catch (SoapException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw Fault(e);
			}
		}

		protected void Anonymous(Action call)
		{
			Anonymous(delegate { call(); return 0; });
		}

		/// <summary>
		/// The header's user becomes the request's user; type 1 users (self-registered) are in the
		/// "Trial" role.
		/// </summary>
		private void SignIn()
		{
			AuthenticationHeader header = this.AuthenticationHeaderValue;
			if (header == null || String.IsNullOrEmpty(header.AuthenticationName))
				throw new UnauthorizedAccessException("Sign-in required.");
			AuthenticationData data = AuthenticationAgent.AuthenticateUser(header.AuthenticationName,
				header.AuthenticationPassword, header.AuthenticationOrganizationCode);
			DataRow user = data.Tables["Users"].Rows[0];
			UserIdentity identity = new UserIdentity((Guid)user["UserId"], user["MemberId"] as Guid? ?? Guid.Empty,
				(string)user["UserName"], user["FullName"] as string ?? "", user["SMSServiceId"] as string ?? "",
				user["PhoneCallServiceId"] as string ?? "");
			this.Context.User = new GenericPrincipal(identity, (int)user["UserType"] == 1 ? new string[] { "Trial" } : new string[0]);
		}

		/// <summary>
		/// detail: &lt;ExceptionType&gt;full name, assembly&lt;/ExceptionType&gt;&lt;Message&gt;...&lt;/Message&gt;
		/// </summary>
		private SoapException Fault(Exception e)
		{
			XmlDocument document = new XmlDocument();
			XmlNode detail = document.CreateNode(XmlNodeType.Element, SoapException.DetailElementName.Name, SoapException.DetailElementName.Namespace);
			detail.AppendChild(document.CreateElement("ExceptionType")).InnerText = e.GetType().FullName + ", " + e.GetType().Assembly.GetName().Name;
			detail.AppendChild(document.CreateElement("Message")).InnerText = e.Message;
			return new SoapException(e.Message, SoapException.ServerFaultCode, this.Context.Request.Url.AbsoluteUri, detail, e);
		}
	}
}
