/*
 * Exposes the authentication web service to the application through IAuthenticationService. The
 * constructor creates the generated SOAP proxy and points it at a configured URL,
 * PrepareServiceForCustomAuthentication copies caller credentials into the proxy's SOAP header,
 * and each public method forwards its arguments to the proxy method of the same name. DataSet
 * results are merged into a fresh application entity DataSet, so callers receive entity types
 * rather than proxy-generated ones. SOAP faults are turned back into exceptions by ExceptionUtils.
 * Credentials reach the header only when the base class's PrepareAdapter chooses custom
 * authentication.
 */
using Talrevan.Security;
using Talrevan.Utils;
using Talrevan.Business.Application.Entities;
using System.Configuration;

using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.SessionState;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Diagnostics;

namespace Talrevan.Business.Application.Services
{
	/// <summary>
	/// 认证 Web 服务的适配器。
	/// </summary>
	/// 
	[DebuggerStepThrough()]
	public class AuthenticationServiceAdapter : WebServiceAdapter, IAuthenticationService
	{
		#region 构造函数、析构函数
		/// <summary>
		/// The proxy is assigned through the base WebService property so that the base class's
		/// timeout and credential setup act on it; its URL comes from the appSettings entry keyed
		/// by the proxy's full type name.
		/// </summary>
		public AuthenticationServiceAdapter()
			: base()
		{
			WebService								= new Talrevan.Business.Authentication.AuthenticationWebService();
			this.WebService.Url						= ConfigurationSettings.AppSettings["Talrevan.Business.Authentication.AuthenticationWebService"];
		}
		#endregion


		#region 属性与变量
		/// <summary>
		/// Typed view of the base WebService; the as cast yields null if WebService holds a proxy
		/// of another type.
		/// </summary>
		protected Talrevan.Business.Authentication.AuthenticationWebService Service
		{
			get
			{
				return this.WebService as Talrevan.Business.Authentication.AuthenticationWebService;
			}
		}
		/// <summary>
		/// Runs the empty base version first, then builds a new header object on every call holding
		/// name, organization code and password; with null credentials no header is built and
		/// whatever header the proxy already had stays.
		/// </summary>
		protected override void PrepareServiceForCustomAuthentication(CallerCredentials credentials)
		{
			base.PrepareServiceForCustomAuthentication(credentials);
			if ((credentials != null))
			{
				Service.AuthenticationHeaderValue						= new Talrevan.Business.Authentication.AuthenticationHeader();
				Service.AuthenticationHeaderValue.AuthenticationName	= credentials.Name;
				Service.AuthenticationHeaderValue.AuthenticationOrganizationCode = credentials.OrganizationCode;
				Service.AuthenticationHeaderValue.AuthenticationPassword = credentials.Password;
			}
		}
		#endregion

		#region 方法
		public CompanyData GetCompanyByUrl(string url)
		{
			try
			{
				#region 请求业务逻辑方法处理业务请求, 处理请求前先检查客户端提供证书
				// The proxy returns its own generated CompanyData type, so it is copied into the
				// entity type below rather than handed out directly.
				Talrevan.Business.Authentication.CompanyData resultValues = this.Service.GetCompanyByUrl(url);
				Talrevan.Business.Application.Entities.CompanyData result = new Talrevan.Business.Application.Entities.CompanyData() ;
				// Merge with preserveChanges false copies rows by table name into the empty entity
				// DataSet; MissingSchemaAction.Ignore drops any table or column the entity schema
				// lacks instead of adding it.
				result.Merge(resultValues, false, MissingSchemaAction.Ignore);

				#endregion

				return result;
			}
			catch (SoapException se)
			{
				// Only SoapException is translated: it is rebuilt by ExceptionUtils and rethrown,
				// while network and other exceptions pass through unchanged.
				throw ExceptionUtils.DeserializeSoapException(se);
			}
		}


		public IndustryData GetIndustrys(string parentId, int depth)
		{
			try
			{
				#region 请求业务逻辑方法处理业务请求, 处理请求前先检查客户端提供证书
				Talrevan.Business.Authentication.IndustryData resultValues = this.Service.GetIndustrys(parentId , depth);
				Talrevan.Business.Application.Entities.IndustryData result = new Talrevan.Business.Application.Entities.IndustryData() ;
				// Same copy into an entity DataSet as in GetCompanyByUrl, dropping anything
				// outside the entity schema.
				result.Merge(resultValues, false, MissingSchemaAction.Ignore);
				#endregion

				return result;
			}
			catch (SoapException se)
			{
				throw ExceptionUtils.DeserializeSoapException(se);
			}
		}

		public CompanyData GetCompanys(string queryString, ref int recordCount)
		{
			try
			{
				#region 请求业务逻辑方法处理业务请求, 处理请求前先检查客户端提供证书
				// recordCount is passed by ref straight through, so the value the service sends
				// back replaces the caller's variable once the call returns.
				Talrevan.Business.Authentication.CompanyData resultValues = this.Service.GetCompanys(queryString, ref recordCount);
				Talrevan.Business.Application.Entities.CompanyData result = new Talrevan.Business.Application.Entities.CompanyData() ;
				result.Merge(resultValues, false, MissingSchemaAction.Ignore);
				#endregion

				return result;
			}
			catch (SoapException se)
			{
				throw ExceptionUtils.DeserializeSoapException(se);
			}
		}

		public Talrevan.Business.Configuration.Entities.AuthenticationData GetAuthenticationDataByName(string userName, string organizationCode)
		{
			try
			{
				#region 请求业务逻辑方法处理业务请求, 处理请求前先检查客户端提供证书
				Talrevan.Business.Authentication.AuthenticationData resultValues = this.Service.GetAuthenticationDataByName(userName, organizationCode);
				// The result uses the Configuration entities' AuthenticationData, not an
				// Application entity, to match the declared return type.
				Talrevan.Business.Configuration.Entities.AuthenticationData result = new Talrevan.Business.Configuration.Entities.AuthenticationData() ;
				result.Merge(resultValues, false, MissingSchemaAction.Ignore);
				#endregion

				return result;
			}
			catch (SoapException se)
			{
				throw ExceptionUtils.DeserializeSoapException(se);
			}
		}

		public bool ChangePassword(string password)
		{
			try
			{
				#region 请求业务逻辑方法处理业务请求, 处理请求前先检查客户端提供证书

				// No user name is passed; the boolean comes straight from the service, given only
				// the new password and what the proxy carries.
				bool result = this.Service.ChangePassword(password);

				#endregion

				return result;
			}
			catch (SoapException se)
			{
				throw ExceptionUtils.DeserializeSoapException(se);
			}
		}

		/// <summary>
		/// Returns nothing, so a SOAP fault turned into an exception is the only sign of failure.
		/// </summary>
		public void UpdateSignInCounter()
		{
			try
			{
				#region 请求业务逻辑方法处理业务请求, 处理请求前先检查客户端提供证书

				this.Service.UpdateSignInCounter();

				#endregion
			}
			catch (SoapException se)
			{
				throw ExceptionUtils.DeserializeSoapException(se);
			}
		}

		public void Activate(string userName, string newPassword, string activateCode)
		{
			try
			{
				#region 请求业务逻辑方法处理业务请求, 处理请求前先检查客户端提供证书

				this.Service.Activate(userName, newPassword, activateCode);

				#endregion
			}
			catch (SoapException se)
			{
				throw ExceptionUtils.DeserializeSoapException(se);
			}
		}

		public bool GetActivateStatus(string userName)
		{
			try
			{
				#region 请求业务逻辑方法处理业务请求, 处理请求前先检查客户端提供证书

				bool result =  this.Service.GetActivateStatus(userName);

				#endregion

				return result;
			}
			catch (SoapException se)
			{
				throw ExceptionUtils.DeserializeSoapException(se);
			}
		}

		public Talrevan.Business.Configuration.Entities.AuthenticationData AuthenticateUser(string userName, string password, string organizationCode)
		{
			try
			{
				#region 请求业务逻辑方法处理业务请求, 处理请求前先检查客户端提供证书
				// The password travels as an ordinary argument in the request body, separate from
				// the authentication header set in PrepareServiceForCustomAuthentication.
				Talrevan.Business.Authentication.AuthenticationData resultValues = this.Service.AuthenticateUser(userName, password, organizationCode);
				Talrevan.Business.Configuration.Entities.AuthenticationData result = new Talrevan.Business.Configuration.Entities.AuthenticationData() ;
				result.Merge(resultValues, false, MissingSchemaAction.Ignore);
				#endregion

				return result;
			}
			catch (SoapException se)
			{
				throw ExceptionUtils.DeserializeSoapException(se);
			}
		}
		#endregion


	}
}
