/*
 * Builds the first search URL from the current query condition's Action template, filling in the
 * selected category's value and URL-encoded text but leaving the page placeholder unfilled, unlike
 * the paging URL.
 */
using System;
using System.Web;

namespace Talrevan.SearchEngine.DIYTrade
{
    public class QueryHelper : Core.QueryHelper
    {
        public QueryHelper()
            : base()
        { }

        protected override string PrepareQueryAction(string queryParameter)
        {
            string url = this.SearchEngine.TargetWeb.CurrentQueryCondition.Action;
            url = url.Replace("category", this.SearchEngine.TargetWeb.CurrentQueryCondition.Paramters["category"].SelectedOption.Value);
            // The description slot takes the option's visible text, encoded so spaces and symbols
            // survive in the URL.
            url = url.Replace("description", HttpUtility.UrlEncode(this.SearchEngine.TargetWeb.CurrentQueryCondition.Paramters["category"].SelectedOption.Text));
            return url;
        }
    }
}
