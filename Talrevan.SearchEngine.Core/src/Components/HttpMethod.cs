namespace Talrevan.SearchEngine.Core.Components
{
    /// <summary>
    /// HTTP verb of a request. The engines spell it both ways, so each verb has two names for one value.
    /// </summary>
    public enum HttpMethod
    {
        Get = 0,
        GET = 0,
        Post = 1,
        POST = 1
    }
}
