using Talrevan.SearchEngine.Core;

namespace Talrevan.SearchEngine.ChinaHR
{
	/// <summary>
	/// Summary description for QueryHelper.
	/// </summary>
	public class QueryHelper:Talrevan.SearchEngine.Core.QueryHelper
	{
		/// <summary>
		/// Adds nothing beyond the base query handling.
		/// </summary>
		public QueryHelper()
		{
		}		
		
	}
}
