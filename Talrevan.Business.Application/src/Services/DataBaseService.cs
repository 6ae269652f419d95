/*
 * Forwards backup, restore, clear and index rebuild to DataBaseBC, which passes each call to the
 * data-access component.
 */
using Talrevan.Business.Application.Entities;
using Talrevan.Business.Application.Logic;
namespace Talrevan.Business.Application.Services
{
	/// <summary>
	/// 数据库服务
	/// </summary>
	public class DataBaseService : IDataBaseService
	{
		public DataBaseService()
		{
		}

		public void BackUp(string file)
		{
			DataBaseBC.BackUp(file);
		}
		public void Clear()
		{
			DataBaseBC.Clear();
		}
		public void Restore(string file)
		{
			DataBaseBC.Restore(file);
		}
        public void ReBuildIndex()
        {
            DataBaseBC.ReBuildIndex();
        }
	}
}
