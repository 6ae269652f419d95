using System;
using System.Web;
using Talrevan.SearchEngine.Core.Components;
using Talrevan.SearchEngine.Core;
using Talrevan.Common;
using Talrevan.SearchEngine.Core.Configuration;
using Talrevan.SearchEngine.Business;
using Talrevan.SearchEngine.Business.Config.Entity;
namespace Talrevan.SearchEngine.SoHu
{
    public class QueryHelper : Talrevan.SearchEngine.Core.QueryHelper
    {
        protected override string PrepareQueryAction(string queryParameter)
        {
            // Lowercases the whole string returned by the base class, not only the query
            // parameter.
            return base.PrepareQueryAction(queryParameter).ToLower();
        }
    }
}
