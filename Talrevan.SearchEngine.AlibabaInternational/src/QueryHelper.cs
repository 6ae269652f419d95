/*
 * Builds the first query URL from the condition's action, the CatId value, a slash, and the value
 * again plus .html. For GET conditions, a non-empty parameter string is added after ? or &,
 * depending on whether the URL already holds a query.
 */
using System;
using Talrevan.SearchEngine.Core;
using Talrevan.SearchEngine.Core.Components;

namespace Talrevan.SearchEngine.AlibabaInternational
{
    public class QueryHelper : Core.QueryHelper
    {
        public QueryHelper()
            : base()
        {
        }

        protected override string PrepareQueryAction(string queryParameter)
        {
            string queryAction = this.SearchEngine.TargetWeb.CurrentQueryCondition.Action + this.SearchEngine.TargetWeb.CurrentQueryCondition.Paramters["CatId"].SelectedOption.Value + "/" + this.SearchEngine.TargetWeb.CurrentQueryCondition.Paramters["CatId"].SelectedOption.Value + ".html";

            // For other methods, or an empty parameter string, the URL is returned without
            // parameters.
            if (this.SearchEngine.TargetWeb.CurrentQueryCondition.Method == HttpMethod.GET && queryParameter.Length > 0)
            {
                if (queryAction.IndexOf("?") == -1)
                {
                    queryAction = queryAction + "?" + queryParameter;
                }
                else
                {
                    queryAction = queryAction + "&" + queryParameter;
                }
            }
            return queryAction;
        }
    }
}
