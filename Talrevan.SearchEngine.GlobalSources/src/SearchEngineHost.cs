/*
 * Host that supplies this namespace's SearchEngine as the engine instance its base class works
 * with.
 */
namespace Talrevan.SearchEngine.GlobalSources
{
	public class SearchEngineHost:Talrevan.SearchEngine.Core.AbstractSearchEngineHost 

	{
		public SearchEngineHost()
		{
		}

		protected override   Talrevan.SearchEngine.Core.AbstractSearchEngine GetSearchEngineInstance()
		{
			return new Talrevan.SearchEngine.GlobalSources.SearchEngine ();
		}

	}
}
