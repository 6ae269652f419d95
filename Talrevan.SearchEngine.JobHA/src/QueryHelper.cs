/*
 * Runs one query against the site: it takes the next query condition, or on a resumed run the
 * saved one, and fetches the query page. From that page it reads the form named postFrm and posts
 * its fields to a fixed search-result address. The page that comes back then sets up the
 * navigation and target-URL helpers; on a resumed run, the target helper instead parses the next
 * navigation page. ProcessContent rebuilds formCollection on each call and MarshalForm reads it,
 * so MarshalForm must run after ProcessContent fills it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections.Specialized;
using Talrevan.SearchEngine.Core;
using Talrevan.SearchEngine.Core.Components;
using mshtml;
using System.Web;

namespace Talrevan.SearchEngine.JobHA
{
	/// <summary>
	/// 搜索引擎查询结果处理类
	/// </summary>
	public class QueryHelper : Talrevan.SearchEngine.Core.QueryHelper
	{
        /// <summary>
        /// Field names mapped to URL-encoded values from the postFrm form; a name that occurs
        /// several times keeps all its values under one key.
        /// </summary>
        protected NameValueCollection formCollection;

		public QueryHelper()
			: base()
		{
		}



        #region 请求页面
        /// <summary>
        /// Returns false when no query condition is left, and true once the result page has been
        /// handed to the helpers.
        /// </summary>
        public override bool Query(string queryString)
        {
            // On a resumed run, the condition cursor is advanced until it reaches the saved query.
            // If that query is not in the list, the conditions run out and the crawl ends.
            if (this.SearchEngine.IsContinue && queryString.Length > 0)
            {
                queryString = Resume(queryString);
            }
            else
            {
                //配置参数后期处理
                PostProcessConfigureParameter();

                //使用下一个查询条件
                queryString = this.SearchEngine.TargetWeb.CurrentQueryCondition.Next();
            }
            // A null query from either branch ends the crawl before any page is fetched.
            if (queryString == null)
            {
                return false;
            }

            //事件
            this.OnQuerying(new QueryEventArgs(queryString));

            //设置请求编码方式
            string encoding = this.SearchEngine.TargetWeb.CurrentQueryCondition.Encoding;

            //查询地址处理
            string pageUrl = PrepareQueryAction(queryString);

            //请求页面
            string content = this.SearchEngine.WebCatcher.GetPage(pageUrl, this.SearchEngine.TargetWeb.CurrentQueryCondition.Method, queryString, encoding);

            //内容后处理
            content = ProcessContent(content);

            //初始化
            if (!this.SearchEngine.IsContinue)
            {
                //初始化当前分页方法
                this.SearchEngine.NavigateHelper.Reset();

                //初始化列表匹配uri
                this.SearchEngine.NavigateHelper.Parse(content);

                //初始化目标匹配uri
                this.SearchEngine.TargetUrlHelper.Reset();

                //解析目标uri
                this.SearchEngine.TargetUrlHelper.Parse(content);
            }
            else
            {
                // On a resumed run the helpers keep their state; the target helper parses the page
                // returned by GetNextPage rather than the freshly fetched content.
                this.SearchEngine.TargetUrlHelper.Parse(this.SearchEngine.NavigateHelper.GetNextPage());
                // Clearing the flag sends later calls through the normal branch, so the resume
                // handling runs only once.
                this.SearchEngine.IsContinue = false;
            }

            return true;
        }
        #endregion

        #region 内容后处理
        /// <summary>
        /// Loads the fetched HTML into an MSHTML document, collects the postFrm fields and posts
        /// them. The original content is discarded and the posted response is returned.
        /// </summary>
        private string ProcessContent(string content)
        {
            // Rebuilt on each call so that fields from an earlier page are not posted again.
            formCollection = new NameValueCollection();

            //init web html document
            HTMLDocumentClass htmlDocClass = new HTMLDocumentClass();
            IHTMLDocument2 htmlDoc = htmlDocClass;
            // Writing the markup builds the DOM that the form lookup below reads.
            htmlDoc.write(content);

            IHTMLFormElement form = null;

            // Takes the first form named postFrm.
            form = (IHTMLFormElement)(htmlDoc.forms.item("postFrm", 0));

            // Get the Inputs collection
            HTMLFormElementClass formElementsClass = (HTMLFormElementClass)form.elements;
            System.Collections.IEnumerator formElements = formElementsClass.IHTMLFormElement_GetEnumerator();


            while (formElements.MoveNext())
            {
                // A null current element stops the loop, so any remaining fields are skipped.
                if (formElements.Current == null) break;
                IHTMLElement element = (IHTMLElement)formElements.Current;

                #region 表单项解析
                if (element is IHTMLInputElement)
                {
                    // If reading an element fails, only that field is skipped and the loop
                    // continues.
                    try
                    {
                        // Values are URL-encoded with the system default code page, so MarshalForm
                        // can join them without escaping them again.
                        System.String elementValue = HttpUtility.UrlEncode(((IHTMLInputElement)element).value, Encoding.Default);
                        String elementName = ((IHTMLInputElement)element).name;
                        // UrlEncode gives null for a null value, which is stored as an empty
                        // string instead.
                        if (elementValue == null) elementValue = String.Empty;

                        // Checkboxes and radio buttons are posted only when checked, and button
                        // and submit inputs are left out. Every other input type, such as text or
                        // hidden, is posted.
                        if (((IHTMLInputElement)element).type == "checkbox" || ((IHTMLInputElement)element).type == "radio")
                        {
                            if (((IHTMLInputElement)element).@checked == true)
                            {
                                formCollection.Add(elementName, elementValue);
                            }
                        }
                        else if (((IHTMLInputElement)element).type != "button" && ((IHTMLInputElement)element).type != "submit")
                        {
                            formCollection.Add(elementName, elementValue);
                        }
                    }
                    catch
                    {
                    }
                }
                else if (element is IHTMLSelectElement)
                {
                    try
                    {
                        // A select posts its current value, encoded the same way as the inputs.
                        String elementValue = HttpUtility.UrlEncode(((IHTMLSelectElement)element).value, Encoding.Default);
                        String elementName = ((IHTMLSelectElement)element).name;
                        if (elementValue == null) elementValue = String.Empty;
                        formCollection.Add(elementName, elementValue);
                    }
                    catch
                    {
                    }
                }
                #endregion
            }

            string searchUrl, postString,searchEncoding;
            searchUrl = "http://www.jobha.com/person/Per_ListSearchResult.php?Enadd=stranndflaafdR&rnd=rnd=0.6648411785091504";
            postString = this.MarshalForm();
            // The response is decoded with the navigation encoding of the current query result,
            // not the query-condition encoding used for the first request.
            searchEncoding = this.SearchEngine.TargetWeb.CurrentQueryResult.Navigate.Encoding;
            content = this.SearchEngine.WebCatcher.GetPage(searchUrl,  HttpMethod.POST, postString, searchEncoding);

            return content;
        }

        /// <summary>
        /// 列集合转为Post字符串
        /// </summary>
        /// <returns></returns>
        protected string MarshalForm()
        {
            // Joins the pairs as key=value separated by &, so name=abc and city=1 give
            // name=abc&city=1, and an empty collection gives an empty string. A key with several
            // values appears once with its values joined by commas, e.g. a=1,2.
            String post = string.Empty;
            string item;
            foreach (string key in formCollection.Keys)
            {
                item = key + "=" + formCollection[key].ToString();
                if (post.Length == 0)
                {
                    post = item;
                }
                else
                {
                    post += "&" + item;
                }
            }

            return post;
        }
        #endregion


    }
}
