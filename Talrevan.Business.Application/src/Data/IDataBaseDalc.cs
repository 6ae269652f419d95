/*
 * Database maintenance contract: restore from a file, back up to a file, rebuild indexes and
 * clear.
 */
using Talrevan.Server.Data;

namespace Talrevan.Business.Application.Data
{
	/// <summary>
	/// IDataBaseDalc 的摘要说明。
	/// </summary>
	public interface IDataBaseDalc:IDataAccessLogicComponent
	{
		void Restore(string file);
		void BackUp(string file);
        void ReBuildIndex();
		void Clear();
	}
}
