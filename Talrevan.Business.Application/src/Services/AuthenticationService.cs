using Talrevan.Business.Application.Agents;
using Talrevan.Business.Configuration.Entities;
using Talrevan.Business.Application.Entities;
using Talrevan.Business.Application.Logic;

namespace Talrevan.Business.Application.Services
{
	/// <summary>
	/// 登陆验证逻辑服务，供客户端程序和 Web 客户端程序调用，验证客户端身份，获取用户身份数据。
	/// </summary>
	public class AuthenticationService : IAuthenticationService
	{  		
		/// <summary>
		/// Gets the client's authentication data(without password).
		/// </summary>
		/// <remarks>
		/// The current user must be Administrator
		/// </remarks>
		/// <param name="userName">The specified user's name.</param>
		/// <param name="organizationCode">The user's organization code</param>
		/// <returns>The real authentication data.</returns>
		/// <exception cref="Talrevan.Business.Configuration.Exceptions.UnauthorizedAccessException">
		///		当调用者没有足够权限进行操作时抛出。判断条件：
		///		<p>调用者没有通过身份验证;</p>
		///		<p>以下条件任一满足：</p>
		///		<list>
		///			<p>调用者具有足够权限(例如系统管理员角色);</p>
		///		</list>
		/// </exception>
		/// <exception cref="Talrevan.Business.Configuration.Exceptions.UserNameNotFoundException">
		/// 	当根据所指定的用户名没有找到记录时抛出。
		/// </exception>
		public AuthenticationData GetAuthenticationDataByName(string userName,string organizationCode)
		{
			// Passes the call to the authentication agent; the rights checks described above
			// happen there.
			return AuthenticationAgent.GetAuthenticationDataByName(userName, organizationCode);
		}
		
		
		/// <summary>
		/// 核对用户名与密码
		/// </summary>
		/// <param name="userName"></param>
		/// <param name="password"></param>
		/// <param name="organizationCode"></param>
		/// <returns></returns>
		public AuthenticationData AuthenticateUser(string userName, string password, string organizationCode)
		{ 
			// Returns the agent's authentication result for this name, password and organisation.
			return AuthenticationAgent.AuthenticateUser(userName, password, organizationCode);
		}


		/// <summary>
		/// 根据Url查询公司
		/// </summary>
		/// <param name="url"></param>
		/// <returns></returns>
		public CompanyData GetCompanyByUrl(string url)
		{
			return CompanyBC.GetCompanyByUrl(url);
		}

		/// <summary>
		/// 查询产品行业
		/// </summary>
		/// <param name="parentId"></param>
		/// <param name="depth"></param>
		/// <returns></returns>
		public IndustryData GetIndustrys(string parentId,int depth)
		{
			return CompanyBC.GetIndustrys(parentId,depth);
		}

	

		/// <summary>
		/// 查询公司名
		/// </summary>
		/// <param name="queryString"></param>
		/// <param name="recordCount"></param>
		/// <returns></returns>
		public CompanyData  GetCompanys(string queryString,ref int recordCount)
		{                
	       // Paged search driven by a prepared query string; recordCount receives the total number
	       // of matches.
	       return CompanyBC.GetCompanys(queryString,ref recordCount);
		} 
		/// <summary>
		/// 根据用户名检测是否激活
		/// </summary>
		public bool GetActivateStatus(string userName)
		{
			// Activation status is looked up by user name only, with no organisation code.
			return AuthenticationAgent.GetActivateStatus(userName);
		}

		#region 常用方法

		/// <summary>
		/// 更新用户登录计数器
		/// </summary>
		public void UpdateSignInCounter()
		{
			// Updates the counter of the user the agent takes as current, so no user is passed.
			AuthenticationAgent.UpdateSignInCounter();
		}

		/// <summary>
		/// 激活
		/// </summary>
		/// <param name="userName"></param>
		/// <param name="newPassword"></param>
		/// <param name="activateCode"></param>
		public void Activate(string userName, string newPassword, string activateCode)
		{
			// Activation sets the new password together with the activation code check.
			AuthenticationAgent.Activate(userName,newPassword,activateCode);
		}
		

		/// <summary>
		/// 修改密码
		/// </summary>
		/// <param name="password"></param>
		/// <returns></returns>
		public bool ChangePassword(string password)
		{
			return AuthenticationAgent.ChangePassword(password);
		}

		#endregion
		        
	}
}
