/*
 * Folds the city parameter into the preceding query value before the core helper builds the action
 * segment.
 */
namespace Talrevan.SearchEngine.HC360
{
    /// <summary>
    /// 查询助手类
    /// </summary>
    public class QueryHelper : Talrevan.SearchEngine.Core.QueryHelper
    {
        /// <summary>
        /// 构造器
        /// </summary>
        public QueryHelper()
            : base()
        { }

        /// <summary>
        /// 准备ACTION段
        /// </summary>
        /// <param name="queryParameter">查询所需参数</param>
        /// <returns>处理后的ACTION段</returns>
        protected override string PrepareQueryAction(string queryParameter)
        {
            // Turns "z=A&city=B" into "z=A%3aB", joining both values with an encoded colon.
            queryParameter = queryParameter.Replace("&city=", "%3a");
            return base.PrepareQueryAction(queryParameter);
        }
    }
}
