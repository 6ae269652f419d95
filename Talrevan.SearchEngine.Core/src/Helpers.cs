using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.Text.RegularExpressions;
using System.Web;
using Talrevan.Business.Application.Entities;
using Talrevan.SearchEngine.Core.Components;

namespace Talrevan.SearchEngine.Core
{
    /// <summary>
    /// Common base of the engine's helpers: each knows the engine it works for.
    /// </summary>
    public abstract class SearchEngineHelper
    {
        protected AbstractSearchEngine searchEngine;

        public AbstractSearchEngine SearchEngine
        {
            get { return searchEngine; }
            internal set { searchEngine = value; }
        }
    }

    /// <summary>
    /// Pages through a result list: each call of GetNextPage moves to the next page and fetches it.
    /// </summary>
    public class NavigateHelper : SearchEngineHelper
    {
        protected int currentPageIndex = 1;
        protected NameValueCollection queryString = new NameValueCollection();
        protected NameValueCollection form = new NameValueCollection();
        protected string query = string.Empty;
        protected string postData = string.Empty;

        public event PageIndexChangedEventHandler PageIndexChanged;

        public int CurrentPageIndex
        {
            get { return currentPageIndex; }
        }

        public virtual void Reset()
        {
            currentPageIndex = 1;
            queryString.Clear();
            form.Clear();
            query = string.Empty;
            postData = string.Empty;
        }

        /// <summary>Reads the first result page of a query; sites that need paging state from it override this.</summary>
        public virtual void Parse(string content)
        {
        }

        /// <summary>The next result page, or "" when there is none.</summary>
        public virtual string GetNextPage()
        {
            if (!SearchEngine.IsContinue)
            {
                PrepareParameter();
                query = MarshalQueryString();
                postData = MarshalForm();
            }
            string targetUrl = PrepareUrl(query);
            if (targetUrl.Length == 0)
                return string.Empty;
            Navigate navigate = SearchEngine.TargetWeb.CurrentQueryResult.Navigate;
            return SearchEngine.WebCatcher.GetPage(targetUrl, navigate.Method, postData, navigate.Encoding);
        }

        /// <summary>Lets the site's paging overrule the end found from the links.</summary>
        public bool IsEnd(bool isEnd)
        {
            return isEnd;
        }

        /// <summary>
        /// Moves to the next page and sets the condition's values and the page index into the query string
        /// (GET paging) or the form (POST paging).
        /// </summary>
        protected virtual void PrepareParameter()
        {
            currentPageIndex++;
            if (PageIndexChanged != null)
                PageIndexChanged(this, new PageIndexChangedEventArgs());
            Navigate navigate = SearchEngine.TargetWeb.CurrentQueryResult.Navigate;
            NameValueCollection values = navigate.Method == HttpMethod.Post ? form : queryString;
            queryString.Clear();
            form.Clear();
            foreach (Parameter parameter in SearchEngine.TargetWeb.CurrentQueryCondition.Paramters)
                values.Set(parameter.Name, parameter.SelectedOption.Value);
            if (navigate.PageIndexField.Length > 0)
                values.Set(navigate.PageIndexField, currentPageIndex.ToString());
        }

        protected virtual string PrepareUrl(string query)
        {
            Navigate navigate = SearchEngine.TargetWeb.CurrentQueryResult.Navigate;
            string action = navigate.Action.Length > 0 ? navigate.Action : SearchEngine.TargetWeb.CurrentQueryCondition.Action;
            if (query.Length == 0)
                return action;
            return action + (action.IndexOf('?') == -1 ? "?" : "&") + query;
        }

        protected string MarshalQueryString()
        {
            return Marshal(queryString);
        }

        protected string MarshalForm()
        {
            return Marshal(form);
        }

        private string Marshal(NameValueCollection values)
        {
            string encoding = SearchEngine.TargetWeb.CurrentQueryResult.Navigate.Encoding;
            string result = string.Empty;
            foreach (string name in values.AllKeys)
                result += (result.Length == 0 ? "" : "&") + name + "=" + QueryCondition.Encode(values[name], encoding);
            return result;
        }
    }

    /// <summary>
    /// Sends the site's search form once per combination of the chosen options.
    /// </summary>
    public class QueryHelper : SearchEngineHelper
    {
        public event QueryEventHandler Querying;

        /// <summary>
        /// On a resumed run, moves the conditions on to the saved query: that query, or null once they run out without it.
        /// </summary>
        protected string Resume(string queryString)
        {
            string next;
            while ((next = SearchEngine.TargetWeb.CurrentQueryCondition.Next()) != queryString && next != null) ;
            return next;
        }

        /// <summary>
        /// Runs the next query and reads its first result page; false when the conditions are used up.
        /// </summary>
        public virtual bool Query(string queryString)
        {
            if (SearchEngine.IsContinue && queryString.Length > 0)
            {
                queryString = Resume(queryString);
            }
            else
            {
                PostProcessConfigureParameter();
                queryString = SearchEngine.TargetWeb.CurrentQueryCondition.Next();
            }
            if (queryString == null)
                return false;

            OnQuerying(new QueryEventArgs(queryString));
            QueryCondition condition = SearchEngine.TargetWeb.CurrentQueryCondition;
            string page = SearchEngine.WebCatcher.GetPage(PrepareQueryAction(queryString), condition.Method, queryString, condition.Encoding);
            if (!SearchEngine.IsContinue)
            {
                SearchEngine.NavigateHelper.Reset();
                SearchEngine.NavigateHelper.Parse(page);
                SearchEngine.TargetUrlHelper.Reset();
                SearchEngine.TargetUrlHelper.Parse(page);
            }
            else
            {
                SearchEngine.TargetUrlHelper.Parse(SearchEngine.NavigateHelper.GetNextPage());
                SearchEngine.IsContinue = false;
            }
            return true;
        }

        /// <summary>The address to query: the action with the values appended for GET, the bare action for POST.</summary>
        protected virtual string PrepareQueryAction(string queryParameter)
        {
            string action = SearchEngine.TargetWeb.CurrentQueryCondition.Action;
            if (SearchEngine.TargetWeb.CurrentQueryCondition.Method == HttpMethod.Post)
                return action;
            return action + (action.IndexOf('?') == -1 ? "?" : "&") + queryParameter;
        }

        /// <summary>Hook for sites that adjust the configured parameters before the next combination.</summary>
        protected void PostProcessConfigureParameter()
        {
        }

        protected void OnQuerying(QueryEventArgs e)
        {
            SearchEngine.LastQueryString = e.QueryString;
            if (Querying != null)
                Querying(this, e);
        }
    }

    /// <summary>
    /// Finds the target page links in a result page and queues those not yet analysed.
    /// </summary>
    public class TargetUrlHelper : SearchEngineHelper
    {
        protected bool isEnd;
        protected TargetUrlGroup[] targetUrlGroups;
        private TargetUrlQueue availableTargetUrl = new TargetUrlQueue();

        public TargetUrlQueue AvailableTargetUrl
        {
            get { return availableTargetUrl; }
        }

        /// <summary>True once a result page brought no new links.</summary>
        public bool End
        {
            get { return isEnd; }
        }

        public void Reset()
        {
            isEnd = false;
            targetUrlGroups = null;
        }

        public virtual void Parse(string content)
        {
            ArrayList groups = new ArrayList();
            foreach (Link link in SearchEngine.TargetWeb.CurrentQueryResult.Links)
            {
                foreach (Match m in new Regex(link.Expression, RegexOptions.IgnoreCase | RegexOptions.Multiline).Matches(content))
                {
                    TargetUrlGroup group = new TargetUrlGroup();
                    group.PageId = link.PageId;
                    foreach (LinkUrl linkUrl in link.LinkUrls)
                    {
                        TargetUrl url = new TargetUrl();
                        url.Path = linkUrl.Path;
                        url.PostData = linkUrl.PostData;
                        url.Method = linkUrl.Method;
                        url.PageId = link.PageId;
                        for (int i = 0; i < m.Groups.Count; i++)
                        {
                            url.Path = url.Path.Replace("<%=" + i + "%>", HttpUtility.UrlEncode(m.Groups[i].Value, System.Text.Encoding.Default));
                            url.PostData = url.PostData.Replace("<%=" + i + "%>", HttpUtility.UrlEncode(m.Groups[i].Value, System.Text.Encoding.Default));
                        }
                        PostProcessUrl(url);
                        group.TargetUrls.Add(url);
                    }
                    groups.Add(group);
                }
            }
            TargetUrlGroup[] found = (TargetUrlGroup[])groups.ToArray(typeof(TargetUrlGroup));
            isEnd = found.Length == 0;
            if (!isEnd && targetUrlGroups != null && targetUrlGroups.Length == found.Length)
            {
                isEnd = true;
                for (int i = 0; i < found.Length && isEnd; i++)
                    isEnd = targetUrlGroups[i].TargetUrls[0].Path == found[i].TargetUrls[0].Path;
            }
            isEnd = SearchEngine.NavigateHelper.IsEnd(isEnd);
            targetUrlGroups = found;
            AddQueue();
        }

        protected virtual void PostProcessUrl(TargetUrl url)
        {
        }

        protected void AddQueue()
        {
            foreach (TargetUrlGroup group in targetUrlGroups)
                if (group.TargetUrls.Count > 0 && !VisitedTargetUrlQueue.SingletonInstance.Contains(group))
                    availableTargetUrl.Enqueue(group);
        }
    }

    /// <summary>
    /// Reads one target page into a one-row CompanyData.
    /// </summary>
    public class TargetPageHelper : SearchEngineHelper
    {
        protected CompanyData company = new CompanyData();
        protected TargetUrlGroup url;

        /// <summary>
        /// Fetches, parses and processes the group's page; null when the site's helper drops it.
        /// </summary>
        internal CompanyData Process(TargetUrlGroup group)
        {
            url = group;
            string content = PrepareContent(ref url);
            if (content.Length == 0)
                return null;
            Parse(content);
            ProcessArea();
            CompanyDataProcess();
            return company;
        }

        /// <summary>
        /// The page of the group's first request, with quotes, full-width blanks, colons and commas made plain.
        /// </summary>
        protected virtual string PrepareContent(ref TargetUrlGroup url)
        {
            TargetUrl target = url.TargetUrls[0];
            string content = SearchEngine.WebCatcher.GetPage(target.Path, target.Method, target.PostData, SearchEngine.TargetWeb.TargetPages[url.PageId].Encoding);
            return content.Replace("\"", "'").Replace("\u3000", " ").Replace("：", ":").Replace("，", ",");
        }

        /// <summary>
        /// Fills a fresh row: the source request, then each field from its fixed value or its chain of tags.
        /// </summary>
        protected virtual void Parse(string content)
        {
            TargetPage targetPage = SearchEngine.TargetWeb.TargetPages[url.PageId];
            company.Tables[0].Rows.Clear();
            DataRow row = InitializeDataWithBlankRow(company.Tables[0]);
            company.Tables[0].Rows.Add(row);
            row["Url"] = url.TargetUrls[0].Path;
            row["Method"] = url.TargetUrls[0].Method.ToString();
            row["PostData"] = url.TargetUrls[0].PostData;
            row["FromWeb"] = SearchEngine.TargetWeb.Name;
            foreach (Field field in targetPage.Fields)
            {
                if (field.Value.Length > 0)
                {
                    row[field.Name] = field.Value;
                    continue;
                }
                string result = content;
                foreach (Tag tag in field.Tags)
                {
                    string text = result;
                    result = string.Empty;
                    foreach (Match m in new Regex(tag.Expression, RegexOptions.IgnoreCase | RegexOptions.Singleline).Matches(text))
                        result += (result.Length == 0 ? "" : tag.Join) + m.Groups[tag.Index].Value;
                }
                row[field.Name] = result;
            }
            if (row["FullName"].ToString().Length == 0)
                row["FullName"] = row["EmailAddress"];
        }

        /// <summary>Sites that take the area from their query options override this.</summary>
        protected virtual void ProcessArea()
        {
        }

        /// <summary>Strips markup and entities from every text column and trims it.</summary>
        protected virtual void CompanyDataProcess()
        {
            DataRow row = company.Tables[0].Rows[0];
            foreach (DataColumn column in company.Tables[0].Columns)
                if (column.DataType == typeof(string) && !(row[column] is DBNull))
                    row[column] = HttpUtility.HtmlDecode(Regex.Replace((string)row[column], "<[^>]*>", "")).Trim();
        }

        /// <summary>A new row with "" in every text column and defaults elsewhere.</summary>
        protected DataRow InitializeDataWithBlankRow(DataTable table)
        {
            DataRow row = table.NewRow();
            foreach (DataColumn column in table.Columns)
            {
                if (column.DataType == typeof(string))
                    row[column] = string.Empty;
                else if (column.DataType == typeof(Guid))
                    row[column] = Guid.NewGuid();
                else if (column.DataType == typeof(DateTime))
                    row[column] = DateTime.Now;
                else if (column.DataType.IsValueType)
                    row[column] = Activator.CreateInstance(column.DataType);
            }
            return row;
        }
    }

    /// <summary>
    /// Runs before querying: fetches the session page and signs in when the site asks for it.
    /// </summary>
    public class PrepareHelper : SearchEngineHelper
    {
        /// <summary>False when signing in failed or was cancelled.</summary>
        internal bool Prepare()
        {
            GetSession();
            return SignIn();
        }

        protected virtual void GetSession()
        {
            Session session = SearchEngine.TargetWeb.Prepare == null ? null : SearchEngine.TargetWeb.Prepare.Session;
            if (session != null)
                SearchEngine.WebCatcher.GetPage(session.Url, session.Method, string.Empty, session.Encoding);
        }

        protected virtual bool SignIn()
        {
            SignInForm signIn = SearchEngine.TargetWeb.Prepare == null ? null : SearchEngine.TargetWeb.Prepare.SignInForm;
            if (signIn == null)
                return true;
            if (signIn.IsNeedValidateCode)
            {
                using (UI.SignInDialog dialog = new UI.SignInDialog())
                {
                    dialog.SearchEngine = SearchEngine;
                    dialog.SignInForm = signIn;
                    if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                        return false;
                }
            }
            string formData = string.Empty;
            foreach (Parameter parameter in signIn.Parameters)
                formData += (formData.Length == 0 ? "" : "&") + parameter.Name + "=" + QueryCondition.Encode(parameter.Value, signIn.Encoding);
            SearchEngine.WebCatcher.GetPage(signIn.Action, signIn.Method, formData, signIn.Encoding);
            return true;
        }
    }
}
