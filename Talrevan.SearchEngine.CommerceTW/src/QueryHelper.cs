/*
 * Turns the current query condition into an action path by appending the selected maincategory
 * option value to its Action.
 */
using System;
using Talrevan.SearchEngine.Core;

namespace Talrevan.SearchEngine.CommerceTW
{
    /// <summary>
    /// 2008-06-10
    /// 基本上 CommerceTW的查詢值是在網址進行關連, 因此 QueryHelper 不必進行什麼處理
    /// </summary>
    public class QueryHelper : Talrevan.SearchEngine.Core.QueryHelper
    {
        public QueryHelper()
            : base()
        {
        }

        /// <summary>
        /// queryParameter is ignored; the result, such as "sales/ca051/", is the base path that
        /// NavigateHelper extends with a page segment.
        /// </summary>
        protected override string PrepareQueryAction(string queryParameter)
        {
            // sales/ca051/
            string action = SearchEngine.TargetWeb.CurrentQueryCondition.Action 
                + SearchEngine.TargetWeb.CurrentQueryCondition.Paramters["maincategory"].SelectedOption.Value;
            return action;
        }
    }
}
