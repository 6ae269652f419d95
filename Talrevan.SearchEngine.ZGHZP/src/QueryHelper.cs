namespace Talrevan.SearchEngine.ZGHZP
{
    /// <summary>
    /// 查询辅助类，负责该目标的查询条件匹配
    /// </summary>
    public class QueryHelper:Talrevan.SearchEngine.Core.QueryHelper
    {
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public QueryHelper()
        { 
        
        }
    }
}
