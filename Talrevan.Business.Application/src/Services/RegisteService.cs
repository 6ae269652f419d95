using Talrevan.Business.Application.Entities;
using Talrevan.Business.Application.Logic;

namespace Talrevan.Business.Application.Services
{
	/// <summary>
	/// RegisteService 的摘要说明。
	/// </summary>
	public class RegisteService : IRegisteService
	{
		public RegisteService()
		{
		}


		/// <summary>
		/// 注册用户
		/// </summary>
		/// <param name="users"></param>
		public void RegisteNewUser(RegisterUserData users)
		{
			// Throws if the user name is already taken.
			RegisteBC.RegisteNewUser(users);
		}
	}
}
