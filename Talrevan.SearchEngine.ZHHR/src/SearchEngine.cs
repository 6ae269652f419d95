/*
 * Hands the core search engine ZHHR-specific helpers through its factory overrides: a navigation
 * helper that sets the Start parameter per page, and a page helper that joins company and position
 * pages.
 */
using Talrevan.SearchEngine.Core.Components;
using Talrevan.SearchEngine.Core;

namespace Talrevan.SearchEngine.ZHHR {
    public class SearchEngine : AbstractSearchEngine {
        public SearchEngine() : base(){
        }

        protected override Core.TargetUrlHelper CreateTargetUrlHelperInstance() {
            return new Talrevan.SearchEngine.ZHHR.TargetUrlHelper();
        }

        protected override Core.NavigateHelper CreateNavigateHelperInstance() {
            return new Talrevan.SearchEngine.ZHHR.NavigateHelper();
        }

        protected override Core.TargetPageHelper CreateTargetPageHelperInstance() {
            return new Talrevan.SearchEngine.ZHHR.TargetPageHelper();
        }
    }
}
