/*
 * Forms the first query address by appending the selected SecondClass option value to the current
 * query condition's action, with no page offset added, unlike the paging URL.
 */
using System;
using Talrevan.SearchEngine.Core;

namespace Talrevan.SearchEngine.GlobalSources
{
	public class QueryHelper:Talrevan.SearchEngine.Core.QueryHelper
	{
		public QueryHelper()
		{
		}
		protected override string PrepareQueryAction (string queryParameter)
		{
			string preQueryAction =this.searchEngine.TargetWeb.CurrentQueryCondition.Action;
			string className=this.searchEngine.TargetWeb.CurrentQueryCondition .Paramters["SecondClass"].SelectedOption.Value;
			preQueryAction +=className;
			return preQueryAction;
		}
	}
}
