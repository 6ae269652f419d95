/*
 * Builds the query URL from the current query condition: its action, a question mark, then the
 * first parameter's selected option value.
 */
using System;
using Talrevan.SearchEngine.Core;

namespace Talrevan.SearchEngine.DraroRex
{
    public class QueryHelper : Core.QueryHelper
    {
        public QueryHelper()
            : base()
        { }

        protected override string PrepareQueryAction(string queryParameter)
        {
            string ret = base.SearchEngine.TargetWeb.CurrentQueryCondition.Action;

            // For example, action "search" and selected value "q=x" give "search?q=x"; only the
            // first parameter is used.
            ret = ret + "?" + base.SearchEngine.TargetWeb.CurrentQueryCondition.Paramters[0].SelectedOption.Value;

            return ret;
        }
    }
}
