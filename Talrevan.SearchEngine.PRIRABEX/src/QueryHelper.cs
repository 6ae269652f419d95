using Talrevan.SearchEngine.Core.Components;



namespace Talrevan.SearchEngine.PRIRABEX
{
    /// <summary>
    ///  QJY168查询辅助器
    /// </summary>
    /// <remarks>
    /// 完成QJY168搜索页面构造查询条件和执行查询动作的工作
    /// </remarks>
    public class QueryHelper:Core.QueryHelper
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public QueryHelper()
            : base()
		{
        }
        #endregion
    }
}
