/*
 * Builds the first query's URL the same way NavigateHelper builds later pages, with the page fixed
 * at 1.
 */
namespace Talrevan.SearchEngine.ZOL
{
    public class QueryHelper : Core.QueryHelper
    {
        public QueryHelper()
        {
        }


        protected override string PrepareQueryAction(string queryParameter)
        {
            string action = base.SearchEngine.TargetWeb.CurrentQueryCondition.Action;
            action += base.SearchEngine.TargetWeb.CurrentQueryCondition.Paramters["subcatid"].SelectedOption.Value;                        
            action += "_0_1.html";
            // Every "category" in the result, the action prefix included, is replaced by the
            // subcatid option's Main text.
            action = action.Replace("category", base.SearchEngine.TargetWeb.CurrentQueryCondition.Paramters["subcatid"].SelectedOption.Main);
            return action;
        }
    }
}
