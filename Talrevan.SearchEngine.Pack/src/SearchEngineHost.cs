/*
 * Host that gives the core host base a new instance of this pack's SearchEngine each time its
 * factory override is called.
 */
using System.Web;

namespace Talrevan.SearchEngine.Pack
{
	/// <summary>
	///搜索器宿主示例
	/// </summary>
	public class SearchEngineHost:Talrevan.SearchEngine.Core.AbstractSearchEngineHost
	{
		public SearchEngineHost()
		{
		}

		protected override Talrevan.SearchEngine.Core.AbstractSearchEngine GetSearchEngineInstance()
		{
			return new Talrevan.SearchEngine.Pack.SearchEngine();
		}
	}
}
