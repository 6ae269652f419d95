/*
 * Runs one search against the site's company-search form. Query picks a term, fetches the query
 * page and hands it to Parse, which rebuilds the form's fields from that page, swaps in the
 * product term and posts the form again. The returned result page then feeds the navigate and
 * target-URL helpers.
 */
using System;
using System.Web;
using System.Text;
using Talrevan.SearchEngine.Core;

namespace Talrevan.SearchEngine.BrazilTradeNet
{
	public class QueryHelper : Talrevan.SearchEngine.Core.QueryHelper
	{
		public QueryHelper()
		{
		}


        /// <summary>
        /// Returns false only when no term is left, and then nothing is fetched; otherwise it
        /// fetches, posts and parses, and returns true.
        /// </summary>
        public override bool Query(string queryString)
        {
			// When resuming, advance the query conditions until the saved term comes up again; if
			// that term is never produced again the conditions run out and the search ends.
			if (SearchEngine.IsContinue && queryString.Length > 0)
			{
				queryString = Resume(queryString);
			}
			else
			{
				PostProcessConfigureParameter();
				// A fresh search takes its term from the current query condition; null means the
				// conditions are used up.
				queryString = SearchEngine.TargetWeb.CurrentQueryCondition.Next();
			}

			if (queryString == null)
			{
				return false;
			}

			OnQuerying(new QueryEventArgs(queryString));
			string encoding = SearchEngine.TargetWeb.CurrentQueryCondition.Encoding;
			string realUrl = PrepareQueryAction(queryString);
			string result = SearchEngine.WebCatcher.GetPage(
				realUrl, 
				SearchEngine.TargetWeb.CurrentQueryCondition.Method, 
				queryString,
				encoding);

			// The first fetched page only supplies form state; the result page from Parse's post
			// replaces it.
			result = Parse(result);

			if (!SearchEngine.IsContinue)
			{
				// On a fresh search both helpers are reset before reading the result, so state
				// from an earlier term is dropped.
				SearchEngine.NavigateHelper.Reset();
				SearchEngine.NavigateHelper.Parse(result);
				SearchEngine.TargetUrlHelper.Reset();
				SearchEngine.TargetUrlHelper.Parse(result);       
			}
			else
			{
				// When resuming, target URLs come from the navigator's next page, and the flag is
				// cleared so the next call runs as a fresh search.
				SearchEngine.TargetUrlHelper.Parse(SearchEngine.NavigateHelper.GetNextPage());
				SearchEngine.IsContinue = false;
			}

			return true;
        }

		public string Parse(string content)
		{
			mshtml.HTMLDocumentClass doc = new mshtml.HTMLDocumentClass();
			
			object[] param = {content};
			doc.write(param);

			mshtml.IHTMLFormElement formElement = (mshtml.IHTMLFormElement)doc.forms.item("frmPesqEmpBras", 0);
			mshtml.HTMLFormElementClass form = (mshtml.HTMLFormElementClass)formElement.elements;

			string url = "http://www.braziltradenet.gov.br/EmpresasBrasileiras/Pesquisa/frmPesqEmpBras.aspx";
			
			System.Collections.IEnumerator it = form.IHTMLFormElement_GetEnumerator();
			string body = string.Empty;
			while(it.MoveNext() && it.Current != null)
			{
				mshtml.IHTMLElement node = (mshtml.IHTMLElement)it.Current;
				if(node is mshtml.IHTMLInputElement)
				{
					try
					{
						string val = 
							HttpUtility.UrlEncode(((mshtml.IHTMLInputElement)node).value, 
							System.Text.Encoding.Default);

						string name = 
							HttpUtility.UrlEncode(((mshtml.IHTMLInputElement)node).name, 
							System.Text.Encoding.Default);

						// UrlEncode returns null for a null value, so this sends a missing value
						// as an empty one.
						if (val == null)
						{
							val = string.Empty;
						}

						// Checkboxes and radios are sent only when checked; buttons and submits
						// are never sent.
						if (((mshtml.IHTMLInputElement)node).type == "checkbox" || 
							((mshtml.IHTMLInputElement)node).type == "radio")
						{
							if (((mshtml.IHTMLInputElement)node).@checked)
							{
								if (body.Length == 0)
								{
									body = body + name + "=" + val;
								}
								else
								{
									body = body + "&" + name + "=" + val;
								}
							}
						}
						else if (((mshtml.IHTMLInputElement)node).type != "button" && 
							((mshtml.IHTMLInputElement)node).type != "submit")
						{
							if (((mshtml.IHTMLInputElement)node).name == "txtProduto")
							{
								// The product term takes the place of whatever the page had in the
								// product box, encoded like the other values.
								val =  HttpUtility.UrlEncode(SearchEngine.TargetWeb.CurrentQueryCondition.Paramters[0].SelectedOption.Value, System.Text.Encoding.Default);
							}

							if (body.Length == 0)
							{
								body = body + name + "=" + val;
							}
							else
							{
								body = body + "&" + name + "=" + val;
							}
						}
					}
					catch
					{}
				}
				else if(node is mshtml.IHTMLSelectElement)
				{
					try
					{
						string val = HttpUtility.UrlEncode( ((mshtml.IHTMLSelectElement)node).value, System.Text.Encoding.Default);
						string name = ((mshtml.IHTMLSelectElement)node).name;

						if (val == null)
						{
							val = string.Empty;
						}

						if (body.Length == 0)
						{
							body = body + name + "=" + val;
						}
						else
						{
							body = body + "&" + name + "=" + val;
						}
					}
					catch
					{}
				}
			}

			Talrevan.SearchEngine.Core.WebCatcher catcher = new Talrevan.SearchEngine.Core.WebCatcher();
			// The search button's .x/.y pair, which browsers send for an image-button click, is
			// appended to the body.
			string newContent = catcher.GetPage(url,Talrevan.SearchEngine.Core.Components.HttpMethod.Post,body + "&btnPesquisar.x=42&btnPesquisar.y=3","utf-8");
			// Quotes and full-width space, colon and comma are turned into ASCII forms before the
			// page is parsed further.
			newContent = newContent.Replace("\"", "'").Replace("\u3000", " ").Replace("：", ":").Replace("，", ",");
			
			return newContent;
		}
	}
}
