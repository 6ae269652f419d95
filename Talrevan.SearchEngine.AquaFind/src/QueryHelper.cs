/*
 * Adds nothing to the core query helper, so all query behavior is inherited.
 */
using Talrevan.SearchEngine.Core;

namespace Talrevan.SearchEngine.AquaFind
{
    public class QueryHelper : Talrevan.SearchEngine.Core.QueryHelper
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public QueryHelper()
        {
        }
    }
}
