/*
 * Builds the search URL from the current query condition's action plus the selected category
 * value. For GET conditions a non-empty query parameter string is appended, while other methods
 * get the bare URL.
 */
using System;
using Talrevan.SearchEngine.Core;
using Talrevan.SearchEngine.Core.Components;

namespace Talrevan.SearchEngine.Alibaba
{
    public class QueryHelper : Core.QueryHelper
    {
        public QueryHelper()
        {
        }

        protected override string PrepareQueryAction(string queryParameter)
        {
            //查询 URL 查询串地址
            string queryAction = this.SearchEngine.TargetWeb.CurrentQueryCondition.Action + this.SearchEngine.TargetWeb.CurrentQueryCondition.Paramters["category"].SelectedOption.Value;
            if (this.SearchEngine.TargetWeb.CurrentQueryCondition.Method == HttpMethod.GET)
            {
                //Get 方式查询
                if (queryParameter.Length > 0)
                {
                    // The separator depends on whether a query string is already present, so
                    // "a?x=1" with "y=2" gives "a?x=1&y=2".
                    if (queryAction.IndexOf("?") == -1)
                    {
                        queryAction = queryAction + "?" + queryParameter;
                    }
                    else
                    {
                        queryAction = queryAction + "&" + queryParameter;
                    }
                }
            }
            return queryAction;
        }
    }
}
