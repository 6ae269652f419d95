using Talrevan.Server.Data;
using Talrevan.Business.Application.Entities;

namespace Talrevan.Business.Application.Data
{
	/// <summary>
	/// IRegisteDalc 接口
	/// </summary>
	public interface IRegisteDalc:IDataAccessLogicComponent
	{
		/// <summary>
		/// 注册新用户
		/// </summary>
		/// <param name="users"></param>
		void RegisteNewUser(EditCustomerData users);
		/// <summary>
		/// True only when no existing user has this name.
		/// </summary>
		bool CheckUniqueUserName(string userName);
	}
}
