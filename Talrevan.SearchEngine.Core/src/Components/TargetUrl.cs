using System.Collections.Generic;

namespace Talrevan.SearchEngine.Core.Components
{
    /// <summary>
    /// One request to a target page.
    /// </summary>
    public class TargetUrl
    {
        public string Path = string.Empty;
        public string PostData = string.Empty;
        public HttpMethod Method = HttpMethod.Get;
        public string PageId = string.Empty;
    }

    /// <summary>
    /// The requests that make up one company record; the first one is the record's own page.
    /// </summary>
    public class TargetUrlGroup
    {
        public string PageId = string.Empty;
        public List<TargetUrl> TargetUrls = new List<TargetUrl>();
    }
}
