/*
 * Host whose engine factory returns a new ZHHR SearchEngine on each call.
 */
using Talrevan.SearchEngine.Core;
using Talrevan.SearchEngine.Core.Components;

namespace Talrevan.SearchEngine.ZHHR {
    public class SearchEngineHost : AbstractSearchEngineHost {
        public SearchEngineHost() : base() { }

        protected override AbstractSearchEngine GetSearchEngineInstance() {
            return new SearchEngine();
        }
    }
}
