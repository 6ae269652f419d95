/*
 * Builds the query URL from the base helper, then replaces the category=value pair with category=
 * and the option's text, URL-encoded with the default encoding.
 */
using System;
using System.Text;
using Talrevan.SearchEngine.Core;
using System.Web;

namespace Talrevan.SearchEngine._21Page
{
    public class QueryHelper : Core.QueryHelper
    {
        public QueryHelper()
            : base()
        {
        }

        protected override string PrepareQueryAction(string queryParameter)
        {
            string url = base.PrepareQueryAction(queryParameter);
            // The current condition needs a category parameter with a selected option here.
            string url_old = "category=" + base.SearchEngine.TargetWeb.CurrentQueryCondition.Paramters["category"].SelectedOption.Value;
            string url_new = "category=" + HttpUtility.UrlEncode(base.SearchEngine.TargetWeb.CurrentQueryCondition.Paramters["category"].SelectedOption.Text, Encoding.Default);
            url =url.Replace(url_old, url_new);
            return url;

        }

    }
}
