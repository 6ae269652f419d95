/*
 * Plugs a site-specific search engine into the core framework: the host creates a SearchEngine,
 * which supplies its own URL, navigation and page helpers. The navigation helper starts paging at
 * page 1. The page helper parses fetched content into one company row. It first records the
 * request details and collects distinct email-like strings. Then it fills each configured field
 * either from a fixed value or from a chain of tag expressions, where each tag runs over the
 * previous tag's output.
 */
using System.Text.RegularExpressions;
using System.Data;
using Talrevan.SearchEngine.Core;
using Talrevan.SearchEngine.Core.Components;

namespace Talrevan.SearchEngine.CareerTimes
{
	/// <summary>
	/// This class implements AbstractSearchEngineHost.
	/// </summary>
	public class SearchEngineHost : AbstractSearchEngineHost
	{
		///<summary>
		///Constructs a new instance
		///</summary>
		public SearchEngineHost() : base()
		{
		}

		protected override AbstractSearchEngine GetSearchEngineInstance()
		{	
			return new SearchEngine();
		}
	}
	

	/// <summary>
	/// This class implements the AbstractSearchEngine.
	/// </summary>
	public class SearchEngine : AbstractSearchEngine
	{
		///<summary>
		///Constructs a new instance
		///</summary>
		public SearchEngine() :base()
		{
		}

		protected override Talrevan.SearchEngine.Core.TargetUrlHelper CreateTargetUrlHelperInstance()
		{	
			return new TargetUrlHelper();
		}

		protected override Talrevan.SearchEngine.Core.NavigateHelper CreateNavigateHelperInstance()
		{	
			return new NavigateHelper();
		}

		protected override Talrevan.SearchEngine.Core.TargetPageHelper CreateTargetPageHelperInstance()
		{	
			return new TargetPageHelper();
		}
	}

	/// <summary>
	/// This class implements the NavigateHelper.
	/// </summary>
	public class NavigateHelper : Talrevan.SearchEngine.Core.NavigateHelper
	{
		///<summary>
		///Constructs a new instance
		///</summary>
		public NavigateHelper() :  base()
		{
			// Paging for this site counts from page 1.
			currentPageIndex = 1;
		}

		public override void Reset()
		{
			base.Reset();
			// Assigned after base.Reset so that page 1 is the value left in place, whatever the
			// base call sets.
			currentPageIndex = 1;
		}
	}

	/// <summary>
	/// This class implements the TargetPageHelper.
	/// </summary>
	public class TargetPageHelper : Talrevan.SearchEngine.Core.TargetPageHelper
	{
		///<summary>
		///Constructs a new instance
		///</summary>
		public TargetPageHelper() : base()
		{
		}

		protected override void ProcessArea()
		{
			base.ProcessArea();
		}

		protected override void CompanyDataProcess()
		{
			company.Companys[0].Description = string.Empty; 
			base.CompanyDataProcess();
		}

		/// <param name="content"></param>
		protected override void Parse(string content)
		{
			TargetPage targetPage = base.SearchEngine.TargetWeb.TargetPages[url.PageId]; 

			// Clearing the table and adding one blank row means Companys[0] is always a fresh row
			// for this page, with no data carried over from an earlier parse.
			company.Tables[0].Rows.Clear();
			company.Tables[0].Rows.Add(InitializeDataWithBlankRow(company.Tables[0]));
			DataRow row = company.Companys[0]; 
			company.Companys[0].Url = url.TargetUrls[0].Path;
			company.Companys[0].Method = url.TargetUrls[0].Method.ToString();
			company.Companys[0].PostData = url.TargetUrls[0].PostData;
			company.Companys[0].FromWeb = base.SearchEngine.TargetWeb.Name;

			//email process  
			string expression = @"[0-9a-zA-Z|_]+([-+.]\w+)*@[0-9a-zA-Z]+([-.][0-9a-zA-Z]+)*\.[0-9a-zA-Z]+([-.][0-9a-zA-Z]+)*";
			Regex re = new Regex(expression, RegexOptions.IgnoreCase | RegexOptions.Singleline);
			try
			{
				MatchCollection mc = re.Matches(content);
				company.Companys[0].EmailAddress = string.Empty;
				foreach (Match m in mc )
				{
					if (company.Companys[0].EmailAddress.Length == 0)
					{
						company.Companys[0].EmailAddress = m.Value;
					}
					else if (company.Companys[0].EmailAddress.IndexOf(m.Value) == -1)
					{
						company.Companys[0].EmailAddress = company.Companys[0].EmailAddress  + ";" + m.Value ;
					}
				}
			}
			catch{}

			foreach (Field field in targetPage.Fields)
			{
				// A non-empty fixed value takes priority over tag matching for this field.
				if (field.Value.Length > 0)
				{
					row[field.Name] = field.Value;
					continue;
				}
				string newContent = content;
				string result = string.Empty;
				int maxLocation = -1;
				foreach (Tag tag in field.Tags)
				{
					// The chain stops once a tag produced nothing, so the field stays empty.
					if (newContent.Length == 0) break;
					// Each tag's result replaces the previous one's.
					result = string.Empty;
					// If this tag's expression throws, its result stays empty and the next tag
					// still searches the previous tag's output.
					try
					{					
						Regex rex = new Regex(tag.Expression, RegexOptions.IgnoreCase | RegexOptions.Singleline);
						MatchCollection mcc = rex.Matches(newContent);
						foreach (Match m in mcc )
						{	 
							if (maxLocation == -1)
							{
								maxLocation = m.Index;
							}
							if (result.Length == 0)
							{
								// tag.Index picks the capture group. With matches "x" and "y" and
								// Join ",", the result is "x,y".
								result = m.Groups[tag.Index].Value;
							}
							else
							{
								result += tag.Join + m.Groups[tag.Index].Value;
							}
						}
						// The next tag searches only this tag's output, narrowing the text step by
						// step.
						newContent = result;
					}
					catch (System.Exception)
					{ }

				}
				row[field.Name] = result;

				// This check runs after every field, so an empty FullName falls back to the
				// collected email list.
				if (row["FullName"].ToString().Length == 0)
				{
					row["FullName"] = row["EmailAddress"].ToString();
				}
			} 
		}
	}

	/// <summary>
	/// This class implements the TargetUrlHelper.
	/// </summary>
	public class TargetUrlHelper : Talrevan.SearchEngine.Core.TargetUrlHelper
	{
		///<summary>
		///Constructs a new instance
		///</summary>
		public TargetUrlHelper() :  base()
		{
		}
	}
}
