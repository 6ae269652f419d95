/*
 * Query helper for this site; it adds nothing to the core behaviour.
 */
using Core=Talrevan.SearchEngine.Core;

namespace Talrevan.SearchEngine.GTDChina
{
    public class QueryHelper : Core.QueryHelper
    {
        public QueryHelper()
        {
        }

        
    }
}
