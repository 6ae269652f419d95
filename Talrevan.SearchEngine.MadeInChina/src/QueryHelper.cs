/*
 * Builds the query request address by appending the value of the selected category option to the
 * action of the current query condition.
 */
using System;

namespace Talrevan.SearchEngine.MadeInChina
{
    /// <summary>
    /// made in china 查询助手
    /// </summary>
    public class QueryHelper : Talrevan.SearchEngine.Core.QueryHelper
    {
        public QueryHelper()
            : base()
        { }
        /// <summary>
        /// 准备查询请求地址 
        /// </summary>
        /// <param name="queryParameter"></param>
        /// <returns>请求地址</returns>
        protected override string PrepareQueryAction(string queryParameter)
        {
            string action = this.searchEngine.TargetWeb.CurrentQueryCondition.Action;
            string comCat =  this.searchEngine.TargetWeb.CurrentQueryCondition.Paramters["category"].SelectedOption.Value;
            // This is a plain concatenation, so the action text must already end where the
            // category value belongs; queryParameter is ignored.
            action += comCat;

            return action;
        }
    }
}
