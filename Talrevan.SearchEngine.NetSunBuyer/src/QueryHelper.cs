/*
 * Query helper for this site that adds nothing to the core behaviour.
 */
namespace Talrevan.SearchEngine.NetSunBuyer
{
    public class QueryHelper : Talrevan.SearchEngine.Core.QueryHelper
    {
        public QueryHelper()
        { }
    }
}
