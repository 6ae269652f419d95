/*
 * Adds nothing to the core query helper and only gives this namespace its own type.
 */
namespace Talrevan.SearchEngine.AgroTrade
{
	public class QueryHelper : Talrevan.SearchEngine.Core.QueryHelper
	{
		public QueryHelper()
		{
		}
	}
}
