// Replaces the MSHTML COM interop assembly (mshtml), Windows only: the document, form and form-element
// members the engines and the client call, over HTML parsed with HtmlAgilityPack.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Web;
using HtmlAgilityPack;

namespace mshtml
{
    public interface IHTMLEventObj
    {
    }

    public interface IHTMLElement
    {
    }

    public interface IHTMLInputElement
    {
        string name { get; set; }
        string value { get; set; }
        string type { get; set; }
        bool @checked { get; set; }
    }

    public interface IHTMLInputHiddenElement
    {
        string name { get; set; }
        string value { get; set; }
    }

    public interface IHTMLSelectElement
    {
        string name { get; set; }
        string value { get; set; }
    }

    public interface IHTMLElementCollection
    {
        /// <summary>By name (with the index among same-named ones) or by position.</summary>
        object item(object name, object index);
        int length { get; }
    }

    public interface IHTMLFormElement
    {
        object elements { get; }
        string action { get; set; }
        string method { get; set; }
        string target { get; set; }
        void submit();
    }

    public interface IHTMLDocument2
    {
        IHTMLElementCollection forms { get; }
        string readyState { get; }
        void write(params object[] psarray);
    }

    public delegate void HTMLFormSubmitEventHandler(HTMLFormElementClass form, string body);

    /// <summary>
    /// A document written from HTML text. Submitting one of its forms raises Submit with the encoded form
    /// body; whoever shows the document (the browser stand-in) sends it.
    /// </summary>
    public class HTMLDocumentClass : IHTMLDocument2
    {
        static HTMLDocumentClass()
        {
            // Let forms hold their controls as children.
            HtmlNode.ElementsFlags.Remove("form");
        }

        private StringBuilder html = new StringBuilder();
        private Collection formCollection = new Collection(new List<object>());
        private string state = "uninitialized";

        public event HTMLFormSubmitEventHandler Submit;

        public IHTMLElementCollection forms
        {
            get { return formCollection; }
        }

        public string readyState
        {
            get { return state; }
        }

        public void write(params object[] psarray)
        {
            foreach (object text in psarray)
                html.Append(text);
            HtmlDocument document = new HtmlDocument();
            document.LoadHtml(html.ToString());
            List<object> list = new List<object>();
            HtmlNodeCollection nodes = document.DocumentNode.SelectNodes("//form");
            if (nodes != null)
                foreach (HtmlNode node in nodes)
                    list.Add(new HTMLFormElementClass(this, node));
            formCollection = new Collection(list);
            state = "complete";
        }

        internal void OnSubmit(HTMLFormElementClass form, string body)
        {
            if (Submit != null)
                Submit(form, body);
        }
    }

    /// <summary>A list of elements or forms, found by name or id, or by position.</summary>
    public class Collection : IHTMLElementCollection
    {
        private List<object> items;

        internal Collection(List<object> items)
        {
            this.items = items;
        }

        public int length
        {
            get { return items.Count; }
        }

        public object item(object name, object index)
        {
            if (name is int)
                return (int)name < items.Count ? items[(int)name] : null;
            // Among elements sharing a name, this gives the one at that index, or the first when
            // no index is passed; MSHTML gives a collection of all of them when no index is
            // passed.
            int wanted = index == null ? 0 : Convert.ToInt32(index);
            foreach (object element in items)
            {
                HtmlNode node = ((HTMLElementBase)element).Node;
                if (node.GetAttributeValue("name", "") == (string)name || node.GetAttributeValue("id", "") == (string)name)
                    if (wanted-- == 0)
                        return element;
            }
            return null;
        }

        internal IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class HTMLElementBase : IHTMLElement
    {
        internal HtmlNode Node;

        internal HTMLElementBase(HtmlNode node)
        {
            Node = node;
        }

        protected string Get(string attribute, string otherwise)
        {
            return HttpUtility.HtmlDecode(Node.GetAttributeValue(attribute, otherwise));
        }

        public string name
        {
            get { return Get("name", ""); }
            set { Node.SetAttributeValue("name", value); }
        }
    }

    /// <summary>A form; as in MSHTML, its elements collection is the form itself.</summary>
    public class HTMLFormElementClass : HTMLElementBase, IHTMLFormElement
    {
        private HTMLDocumentClass document;
        private Collection controls;

        internal HTMLFormElementClass(HTMLDocumentClass document, HtmlNode node) : base(node)
        {
            this.document = document;
            List<object> list = new List<object>();
            foreach (HtmlNode child in node.Descendants())
            {
                if (child.Name == "input")
                    list.Add(new HTMLInputElementClass(child));
                else if (child.Name == "select")
                    list.Add(new HTMLSelectElementClass(child));
                else if (child.Name == "textarea" || child.Name == "button")
                    list.Add(new HTMLElementBase(child));
            }
            controls = new Collection(list);
        }

        public object elements
        {
            get { return this; }
        }

        public string action { get { return Get("action", ""); } set { Node.SetAttributeValue("action", value); } }
        public string method { get { return Get("method", "GET"); } set { Node.SetAttributeValue("method", value); } }
        public string target { get { return Get("target", ""); } set { Node.SetAttributeValue("target", value); } }

        public object item(object name, object index)
        {
            return controls.item(name, index);
        }

        public IEnumerator IHTMLFormElement_GetEnumerator()
        {
            return controls.GetEnumerator();
        }

        /// <summary>Encodes the successful controls as a browser would and hands them to the document.</summary>
        public void submit()
        {
            StringBuilder body = new StringBuilder();
            IEnumerator e = controls.GetEnumerator();
            while (e.MoveNext())
            {
                HTMLInputElementClass input = e.Current as HTMLInputElementClass;
                HTMLSelectElementClass select = e.Current as HTMLSelectElementClass;
                // Every named input is sent, submit, reset, button and disabled ones included,
                // while textareas are not; a browser leaves out the former and sends textarea
                // text.
                if (input != null && input.name.Length > 0 && ((input.type != "checkbox" && input.type != "radio") || input.@checked))
                    body.Append(body.Length == 0 ? "" : "&").Append(HttpUtility.UrlEncode(input.name)).Append('=').Append(HttpUtility.UrlEncode(input.value));
                else if (select != null && select.name.Length > 0)
                    body.Append(body.Length == 0 ? "" : "&").Append(HttpUtility.UrlEncode(select.name)).Append('=').Append(HttpUtility.UrlEncode(select.value));
            }
            document.OnSubmit(this, body.ToString());
        }
    }

    public class HTMLInputElementClass : HTMLElementBase, IHTMLInputElement, IHTMLInputHiddenElement
    {
        internal HTMLInputElementClass(HtmlNode node) : base(node)
        {
        }

        public string value { get { return Get("value", ""); } set { Node.SetAttributeValue("value", value); } }
        public string type { get { return Get("type", "text").ToLower(); } set { Node.SetAttributeValue("type", value); } }

        public bool @checked
        {
            get { return Node.Attributes["checked"] != null; }
            set { if (value) Node.SetAttributeValue("checked", "checked"); else Node.Attributes.Remove("checked"); }
        }
    }

    public class HTMLSelectElementClass : HTMLElementBase, IHTMLSelectElement
    {
        internal HTMLSelectElementClass(HtmlNode node) : base(node)
        {
        }

        /// <summary>The selected option's value, else the first option's.</summary>
        public string value
        {
            get
            {
                HtmlNode chosen = null;
                // With several options selected the last one wins, while MSHTML gives the first
                // selected option's value.
                foreach (HtmlNode option in Node.Descendants("option"))
                    if (chosen == null || option.Attributes["selected"] != null)
                        chosen = option;
                if (chosen == null) return "";
                return HttpUtility.HtmlDecode(chosen.GetAttributeValue("value", chosen.InnerText));
            }
            set
            {
                foreach (HtmlNode option in Node.Descendants("option"))
                    if (option.GetAttributeValue("value", option.InnerText) == value) option.SetAttributeValue("selected", "selected");
                    else option.Attributes.Remove("selected");
            }
        }
    }
}
