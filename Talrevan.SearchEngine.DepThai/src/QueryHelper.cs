/*
 * Runs one query against the site. It takes the next query condition, or the saved one on resume,
 * and fills a request-data template from the first parameter's selected option. It then fetches
 * the page and hands it to the navigation and target-URL helpers. It returns false once the
 * conditions run out.
 */
using System;
using Talrevan.SearchEngine.Core;
using System.Text;

namespace Talrevan.SearchEngine.DepThai
{
	/// <summary>
	/// QueryHelper 的摘要说明。
	/// </summary>
	public class QueryHelper : Talrevan.SearchEngine.Core.QueryHelper
	{
		public QueryHelper()
		{
		}

        public override bool Query(string queryString)
        {
            // Request-data template; every first, second and third placeholder in it is filled in
            // below.
            string where_condition = "++category_id++like+%27%25%23<%=first%>%23%25%27+and+&sub_category_id=<%=second%>&category_id=<%=first%>&count_rec=<%=third%>&temp_sub_cate=<%=second%>&where_condition=++category_id++like+%27%25%23<%=first%>%23%25%27+and+&bg_color=%23FF9966";
            // On resume, skip conditions until the saved query string comes round again; if it
            // does not appear, the conditions run out and the search ends.
            if (base.SearchEngine.IsContinue && queryString.Length > 0)
            {
                queryString = Resume(queryString);
            }
            else
            {
                this.PostProcessConfigureParameter();
                queryString = base.SearchEngine.TargetWeb.CurrentQueryCondition.Next();
            }

            if (queryString == null)
                return false;

            // The option of this query must hold at least three comma-separated parts, or indexing
            // below throws.
            string[] parameters = base.SearchEngine.TargetWeb.CurrentQueryCondition.Paramters[0].SelectedOption.Value.Split(',');

            // For an option value of "a,b,c", every first placeholder becomes a, every second b
            // and every third c; any further parts are ignored.
            where_condition = where_condition.Replace("<%=first%>", parameters[0]);
            where_condition = where_condition.Replace("<%=second%>", parameters[1]);
            where_condition = where_condition.Replace("<%=third%>", parameters[2]);

            // Listeners hear of the query before the page is fetched.
            base.OnQuerying(new QueryEventArgs(queryString));

            string encoding = base.SearchEngine.TargetWeb.CurrentQueryCondition.Encoding;
            string actionUrl = base.PrepareQueryAction(queryString);
            // The filled template is sent as the request data, using the condition's method and
            // encoding.
            string page = base.SearchEngine.WebCatcher.GetPage(actionUrl, base.SearchEngine.TargetWeb.CurrentQueryCondition.Method, where_condition, encoding);
        
            // A fresh query clears both helpers, then parses navigation and target URLs from the
            // returned page.
            if (!base.SearchEngine.IsContinue)
            {
                base.SearchEngine.NavigateHelper.Reset();
                base.SearchEngine.NavigateHelper.Parse(page);

                base.SearchEngine.TargetUrlHelper.Reset();
                base.SearchEngine.TargetUrlHelper.Parse(page);
            }
            else
            {
                // On resume, target URLs come from the next page of the kept navigation state. The
                // continue flag is then cleared, so later calls run as fresh queries.
                base.SearchEngine.TargetUrlHelper.Parse(base.SearchEngine.NavigateHelper.GetNextPage());
                base.SearchEngine.IsContinue = false;
            }

            return true;
        }
	}
}
