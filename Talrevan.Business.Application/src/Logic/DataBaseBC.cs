/*
 * Passes each call from the logic layer to the database-maintenance component fetched from Dalcs,
 * with arguments unchanged.
 */
using Talrevan.Business.Application.Data;
namespace Talrevan.Business.Application.Logic
{
	/// <summary>
	/// DataBaseBC 的摘要说明。
	/// </summary>
	public class DataBaseBC
	{
		static public void Restore(string file)
		{
			Dalcs.DataBaseDalc.Restore(file);
		}
		static public void BackUp(string file)
		{
			Dalcs.DataBaseDalc.BackUp(file);
		}
		static public void Clear()
		{
			Dalcs.DataBaseDalc.Clear();
		}
        static public void ReBuildIndex()
        {
            Dalcs.DataBaseDalc.ReBuildIndex();
        }
    }
}
