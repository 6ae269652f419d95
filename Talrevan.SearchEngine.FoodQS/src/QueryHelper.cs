/*
 * Query helper for this site; it adds nothing to the core QueryHelper.
 */
using Talrevan.Business;

namespace Talrevan.SearchEngine.FoodQS
{
    public class QueryHelper : Talrevan.SearchEngine.Core.QueryHelper
    {
        #region 构造函数
        public QueryHelper()
        {
        }
        #endregion
    }
}
