/*
 * Core target URL helper with no added behaviour; the ZHHR SearchEngine creates it.
 */
using Talrevan.SearchEngine.Core;
using Talrevan.SearchEngine.Core.Components;

namespace Talrevan.SearchEngine.ZHHR {
    public class TargetUrlHelper : Core.TargetUrlHelper {
        public TargetUrlHelper() : base() {
            
        }
    }
}
