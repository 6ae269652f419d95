using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Xml;

namespace Talrevan.SearchEngine.Core.Components
{
    /// <summary>
    /// A configured item, found in its list by name (case ignored).
    /// </summary>
    public class Component
    {
        public string Name = string.Empty;

        /// <summary>An attribute of the configuration node, or "" when it is absent.</summary>
        internal static string Attr(XmlNode node, string name)
        {
            XmlAttribute a = node == null ? null : node.Attributes[name];
            return a == null ? string.Empty : a.Value;
        }

        internal static HttpMethod Verb(XmlNode node)
        {
            string m = Attr(node, "method");
            return m.Length == 0 ? HttpMethod.Get : (HttpMethod)Enum.Parse(typeof(HttpMethod), m, true);
        }

        internal static Items<T> List<T>(XmlNode node, string child, Func<XmlNode, T> create) where T : Component
        {
            Items<T> items = new Items<T>();
            if (node != null)
                foreach (XmlNode n in node.SelectNodes(child))
                    items.Add(create(n));
            return items;
        }
    }

    public class Items<T> : List<T> where T : Component
    {
        public T this[string name]
        {
            get { return Find(delegate(T t) { return string.Compare(t.Name, name, true) == 0; }); }
        }
    }

    /// <summary>
    /// A site's &lt;targetWeb&gt; configuration: its query conditions, result pages, target pages and sign-in.
    /// </summary>
    public class TargetWeb : Component
    {
        public Items<QueryCondition> QueryConditions;
        public Items<TargetPage> TargetPages;
        public Prepare Prepare;
        public QueryCondition CurrentQueryCondition;
        private QueryResult queryResult;

        public TargetWeb(XmlNode node)
        {
            Name = Attr(node, "name");
            queryResult = new QueryResult(node.SelectSingleNode("queryResult"));
            QueryConditions = List(node, "queryCondition", delegate(XmlNode n) { return new QueryCondition(n); });
            TargetPages = List(node, "targetPage", delegate(XmlNode n) { return new TargetPage(n); });
            XmlNode prepare = node.SelectSingleNode("prepare");
            if (prepare != null)
                Prepare = new Prepare(prepare);
            CurrentQueryCondition = QueryConditions[0];
        }

        /// <summary>The result rules of the current condition, or the site's own when it has none.</summary>
        public QueryResult CurrentQueryResult
        {
            get { return CurrentQueryCondition.QueryResult ?? queryResult; }
        }

        public void SelectQueryCondition(string name)
        {
            CurrentQueryCondition = QueryConditions[name];
            CurrentQueryCondition.Reset();
        }
    }

    /// <summary>
    /// The site's search form. Next() walks through every combination of the chosen options.
    /// </summary>
    public class QueryCondition : Component
    {
        public string Text, Action, Encoding;
        public HttpMethod Method;
        public Items<Parameter> Paramters;
        public QueryResult QueryResult;
        private int[] cursor;

        public QueryCondition(XmlNode node)
        {
            Name = Attr(node, "name");
            Text = Attr(node, "text");
            Action = Attr(node, "action");
            Encoding = Attr(node, "encoding");
            Method = Verb(node);
            Paramters = List(node, "parameter", delegate(XmlNode n) { return new Parameter(n); });
            if (node.SelectSingleNode("queryResult") != null)
                QueryResult = new QueryResult(node.SelectSingleNode("queryResult"));
        }

        public void Reset()
        {
            cursor = null;
        }

        /// <summary>
        /// The next "name=value&amp;..." combination, values encoded in the site's encoding; null when all are used.
        /// </summary>
        public string Next()
        {
            if (cursor == null)
                cursor = new int[Paramters.Count];
            else
            {
                int i = Paramters.Count - 1;
                for (; i >= 0; i--)
                {
                    if (++cursor[i] < Paramters[i].Chosen.Count) break;
                    cursor[i] = 0;
                }
                if (i < 0) return null;
            }
            StringBuilder query = new StringBuilder();
            for (int i = 0; i < Paramters.Count; i++)
            {
                if (Paramters[i].Chosen.Count == 0) return null;
                Paramters[i].SelectedOption = Paramters[i].Chosen[cursor[i]];
                if (i > 0) query.Append('&');
                query.Append(Paramters[i].Name).Append('=').Append(Encode(Paramters[i].SelectedOption.Value, Encoding));
            }
            return query.ToString();
        }

        internal static string Encode(string value, string encoding)
        {
            return HttpUtility.UrlEncode(value, encoding.Length == 0 ? System.Text.Encoding.Default : System.Text.Encoding.GetEncoding(encoding));
        }
    }

    /// <summary>
    /// A form field: a list of options, or (type="text") a value the user types. Chosen holds the options
    /// the search goes through; the condition panel narrows it.
    /// </summary>
    public class Parameter : Component
    {
        public string Text, Type, Value, Src;
        public Items<Option> Options;
        public List<Option> Chosen;
        public Option SelectedOption;

        public Parameter(XmlNode node)
        {
            Name = Attr(node, "name");
            Text = Attr(node, "text");
            Type = Attr(node, "type");
            Value = Attr(node, "value");
            Src = Attr(node, "src");
            Options = List(node, "option", delegate(XmlNode n) { return new Option(n); });
            if (Options.Count == 0)
            {
                Option typed = new Option(null);
                typed.Value = typed.Text = Value;
                Options.Add(typed);
            }
            Chosen = new List<Option>(Options);
        }
    }

    public class Option : Component
    {
        public string Value, Text, Main;

        public Option(XmlNode node)
        {
            Value = Attr(node, "value");
            Text = Attr(node, "text");
            Main = Attr(node, "main");
            if (Text.Length == 0) Text = Value;
        }
    }

    /// <summary>
    /// How a result list is read: its paging and the links to target pages.
    /// </summary>
    public class QueryResult
    {
        public Navigate Navigate;
        public Items<Link> Links;

        public QueryResult(XmlNode node)
        {
            Navigate = new Navigate(node == null ? null : node.SelectSingleNode("navigate"));
            Links = Component.List(node, "link", delegate(XmlNode n) { return new Link(n); });
        }
    }

    public class Navigate
    {
        public string Action, PageIndexField, Encoding;
        public HttpMethod Method;

        public Navigate(XmlNode node)
        {
            Action = Component.Attr(node, "action");
            PageIndexField = Component.Attr(node, "pageIndexField");
            Encoding = Component.Attr(node, "encoding");
            Method = Component.Verb(node);
        }
    }

    /// <summary>
    /// A link pattern of the result list; each match gives one group of LinkUrls, with &lt;%=n%&gt; replaced by group n.
    /// </summary>
    public class Link : Component
    {
        public string Expression, PageId;
        public Items<LinkUrl> LinkUrls;

        public Link(XmlNode node)
        {
            Expression = Attr(node, "expression");
            PageId = Attr(node, "pageId");
            LinkUrls = List(node, "linkUrl", delegate(XmlNode n) { return new LinkUrl(n); });
        }
    }

    public class LinkUrl : Component
    {
        public string Path, PostData;
        public HttpMethod Method;

        public LinkUrl(XmlNode node)
        {
            Path = Attr(node, "path");
            PostData = Attr(node, "postData");
            Method = Verb(node);
        }
    }

    /// <summary>
    /// A kind of target page (its name is the page id links give) and the fields read from it.
    /// </summary>
    public class TargetPage : Component
    {
        public string Encoding;
        public Items<Field> Fields;

        public TargetPage(XmlNode node)
        {
            Name = Attr(node, "id");
            Encoding = Attr(node, "encoding");
            Fields = List(node, "field", delegate(XmlNode n) { return new Field(n); });
        }
    }

    /// <summary>
    /// A CompanyData column: a fixed value, or the result of its tags applied one within the other.
    /// </summary>
    public class Field : Component
    {
        public string Value;
        public Items<Tag> Tags;

        public Field(XmlNode node)
        {
            Name = Attr(node, "name");
            Value = Attr(node, "value");
            Tags = List(node, "tag", delegate(XmlNode n) { return new Tag(n); });
        }
    }

    public class Tag : Component
    {
        public string Expression, Join;
        public int Index;

        public Tag(XmlNode node)
        {
            Expression = Attr(node, "expression");
            Join = Attr(node, "join");
            Index = Attr(node, "index").Length == 0 ? 1 : int.Parse(Attr(node, "index"));
        }
    }

    /// <summary>
    /// What runs before querying: fetching a session page and signing in.
    /// </summary>
    public class Prepare
    {
        public Session Session;
        public SignInForm SignInForm;

        public Prepare(XmlNode node)
        {
            if (node.SelectSingleNode("session") != null)
                Session = new Session(node.SelectSingleNode("session"));
            if (node.SelectSingleNode("signInForm") != null)
                SignInForm = new SignInForm(node.SelectSingleNode("signInForm"));
        }
    }

    public class Session
    {
        public string Url, Encoding;
        public HttpMethod Method;

        public Session(XmlNode node)
        {
            Url = Component.Attr(node, "url");
            Encoding = Component.Attr(node, "encoding");
            Method = Component.Verb(node);
        }
    }

    public class SignInForm
    {
        public string FormName, FormIndex, Action, Encoding;
        public bool IsNeedValidateCode;
        public HttpMethod Method;
        public Items<Parameter> Parameters;

        public SignInForm(XmlNode node)
        {
            FormName = Component.Attr(node, "formName");
            FormIndex = Component.Attr(node, "formIndex");
            if (FormIndex.Length == 0) FormIndex = "0";
            Action = Component.Attr(node, "action");
            Encoding = Component.Attr(node, "encoding");
            IsNeedValidateCode = Component.Attr(node, "isNeedValidateCode") == "true";
            Method = Component.Verb(node);
            Parameters = Component.List(node, "parameter", delegate(XmlNode n) { return new Parameter(n); });
        }
    }
}
