namespace Talrevan.SearchEngine.Common
{
	/// <summary>
	/// 适用于 N 通用版搜索引擎查询帮助类。
	/// </summary>
	public class QueryHelper : Talrevan.SearchEngine.Core.QueryHelper
	{
		/// <summary>
		/// 初始化 Talrevan.SearchEngine.Common.QueryHelper 类的新实例。
		/// </summary>
		public QueryHelper() : base()
		{
		}
	}
}
