using System;
using Talrevan.SearchEngine.Core.Components;

namespace Talrevan.SearchEngine.Core
{
    public delegate void FinishedEventHandler(object sender, FinishedEventArgs e);
    public delegate void QueryEventHandler(object sender, QueryEventArgs e);
    public delegate void BeforeParseTargetUrlEventHandler(object sender, BeforeParseTargetUrlEventArgs e);
    public delegate void PageIndexChangedEventHandler(object sender, PageIndexChangedEventArgs e);

    /// <summary>
    /// Carries no data. Finished is raised at the end of every Run, whether it completed, failed or
    /// was stopped.
    /// </summary>
    public class FinishedEventArgs : EventArgs
    {
    }

    public class PageIndexChangedEventArgs : EventArgs
    {
    }

    public class QueryEventArgs : EventArgs
    {
        public readonly string QueryString;

        public QueryEventArgs(string queryString)
        {
            QueryString = queryString;
        }
    }

    public class BeforeParseTargetUrlEventArgs : EventArgs
    {
        /// <summary>
        /// The group about to be read; the event is raised only for groups not visited before.
        /// </summary>
        public readonly TargetUrlGroup Url;

        public BeforeParseTargetUrlEventArgs(TargetUrlGroup url)
        {
            Url = url;
        }
    }
}
