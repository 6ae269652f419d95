/*
 * Lowercases the query text that the core helper prepares for SoHu.
 */
using System;
using System.Web;
using Talrevan.SearchEngine.Core.Components;
using Talrevan.SearchEngine.Core;
namespace Talrevan.SearchEngine.SoHu
{
    public class QueryHelper : Talrevan.SearchEngine.Core.QueryHelper
    {
        protected override string PrepareQueryAction(string queryParameter)
        {
            // Lowercasing is applied to the base result, not to the raw parameter.
            return base.PrepareQueryAction(queryParameter).ToLower();
        }
    }
}
