// Stand-in for the target web sites (trade and job directories), which can't be reached here. It answers
// every host the search engines are pointed at (WebCatcher's server setting) with search result pages and
// company detail pages computed from a small data set and the request's parameters.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;

namespace SiteStandIn
{
    public class Site : MarshalByRefObject
    {
        private static readonly string[] Cities = { "上海", "广州", "深圳", "宁波", "青岛" };
        private static readonly string[] Provinces = { "上海", "广东", "广东", "浙江", "山东" };
        private static readonly string[] Trades = { "紧固件", "水产", "服装", "电子", "机械", "化工", "食品", "包装", "塑料", "纺织" };
        private static readonly string[] Surnames = { "王", "李", "张", "刘", "陈", "杨", "黄", "赵", "周", "吴" };

        /// <summary>The sites stood in for, by host: the encoding of their pages and their results per page.</summary>
        private static readonly Dictionary<string, object[]> Sites = new Dictionary<string, object[]> {
            { "www.aquafind.example", new object[] { "utf-8", 40 } },
            { "www.careertimes.example", new object[] { "utf-8", 5 } },
            { "www.chinafastener.example", new object[] { "gb2312", 3 } },
        };

        private HttpListener listener = new HttpListener();

        /// <summary>The usage: SiteStandIn.exe [port] (default 18085).</summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 18085;
            new Site().Start(port);
            Console.WriteLine("Site stand-in on http://127.0.0.1:" + port + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start(int port)
        {
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(delegate { Answer(context); });
            }
        }

        /// <summary>
        /// /{site}/company/{id}... (e.g. /company/7.html, /company/7/contact.html) and the company pages of CompanyPage are a company's page; any other path is a search.
        /// Values come from the query string and a form body, in the site's encoding (gb2312 on .cn sites not listed).
        /// </summary>
        private void Answer(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string query = request.Url.Query.TrimStart('?');
            if (request.HttpMethod == "POST")
                query += "&" + new System.IO.StreamReader(request.InputStream).ReadToEnd();
            // The first step of the path names the site (http://site/a is asked as /site/a).
            string path = request.Url.AbsolutePath.ToLower();
            string host = path.Split('/')[1];
            path = path.Substring(host.Length + 1);
            object[] site;
            if (!Sites.TryGetValue(host, out site))
                site = new object[] { host.EndsWith(".cn") ? "gb2312" : "utf-8", 10 };
            Encoding encoding = Encoding.GetEncoding((string)site[0]);
            NameValueCollection values = HttpUtility.ParseQueryString(query, encoding);
            Catalog(path, values);
            Match company = Regex.Match(path + request.Url.Query, CompanyPage, RegexOptions.IgnoreCase);
            string html;
            if (company.Success && int.Parse(company.Groups[1].Value) < 50)
                html = Detail(int.Parse(company.Groups[1].Value), host, encoding);
            else if (path.StartsWith("/company/"))
            {
                context.Response.StatusCode = 404;
                html = "<html><body>Not found</body></html>";
            }
            else
                html = Results(path, values, (int)site[1], encoding);
            byte[] body = encoding.GetBytes(html);
            context.Response.ContentType = "text/html; charset=" + encoding.WebName;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        /// <summary>
        /// The companies whose name or trade holds the keyword (q, keyword, category or TypeID), one page of them:
        /// the page by page (from 1), ll/start/offset (from 0) or first (from 1); then a link to the next page and one to each page.
        /// </summary>
        private string Results(string path, NameValueCollection values, int size, Encoding encoding)
        {
            string keyword = values["q"] ?? values["keyword"] ?? values["category"] ?? values["TypeID"] ?? "";
            int offset = 0;
            if (values["page"] != null) offset = (int.Parse(values["page"]) - 1) * size;
            else if ((values["ll"] ?? values["start"] ?? values["offset"]) != null) offset = int.Parse(values["ll"] ?? values["start"] ?? values["offset"]);
            else if (values["first"] != null) offset = int.Parse(values["first"]) - 1;
            List<int> found = new List<int>();
            for (int id = 0; id < 50; id++)
                if (Name(id).Contains(keyword) || Trades[id % 10].Contains(keyword))
                    found.Add(id);
            StringBuilder html = new StringBuilder("<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=" + encoding.WebName + "\"></head><body>\n");
            html.Append("<p>共 " + found.Count + " 家企业</p>\n<ul>\n");
            for (int i = Math.Max(offset, 0); i < found.Count && i < offset + size; i++)
                html.Append("<li><a href=\"/company/" + found[i] + ".html\">" + Name(found[i]) + "</a></li>\n");
            html.Append("</ul>\n");
            if (offset + size < found.Count)
                html.Append("<a href=\"" + Address(path, values, encoding, offset / size + 2) + "\"><b>下一页 Display more companies</b></a>\n");
            for (int page = 1; page <= (found.Count + size - 1) / size; page++)
                html.Append("<a href=\"" + Address(path, values, encoding, page) + "\">" + page + "</a>\n");
            return html.Append("</body></html>").ToString();
        }

        private static string Name(int id)
        {
            return Cities[id / 10] + Surnames[id % 10] + "氏" + Trades[id % 10] + "有限公司";
        }

        /// <summary>A company's page; its e-mail is also written by a script one character at a time.</summary>
        private string Detail(int id, string host, Encoding encoding)
        {
            string person = Surnames[id % 10] + "先生";
            string email = "sales" + id + "@trade" + (id % 10) + ".example";
            string[][] rows = {
                new string[] { "name", "公司名称", Name(id) },
                new string[] { "person", "联系人", person },
                new string[] { "phone", "电话", "0" + (21 + id / 10) + "-5" + (1000000 + id * 7919 % 1000000) },
                new string[] { "fax", "传真", "0" + (21 + id / 10) + "-6" + (1000000 + id * 6007 % 1000000) },
                new string[] { "address", "地址", Cities[id / 10] + "市工业路" + (id + 1) + "号" },
                new string[] { "province", "省份", Provinces[id / 10] },
                new string[] { "city", "城市", Cities[id / 10] },
                new string[] { "industry", "行业", Trades[id % 10] },
                new string[] { "web", "网址", "http://www.company" + id + ".example" },
                new string[] { "email", "Email", email },
            };
            StringBuilder html = new StringBuilder("<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=" + encoding.WebName + "\"><title>" + Name(id) + "</title></head><body>\n<table>\n");
            foreach (string[] row in rows)
                html.Append("<tr><td>" + row[1] + "：</td><td id=\"" + row[0] + "\">" + row[2] + "</td></tr>\n");
            html.Append("</table>\n" + Pages(id, host) + "电子邮件：<script>var mail_str='';");
            foreach (char c in email)
                html.Append("mail_str+='" + c + "';");
            return html.Append("document.write(mail_str);</script>\n</body></html>").ToString();
        }

        /// <summary>The company pages the sites link to by the company's id in their path or query (Groups[1] is the id).</summary>
        private const string CompanyPage = @"(?:^/company/(?:contact)?|/companyjs/|/companyinfo/|userid=|sourceid=|position=)(\d+)";

        /// <summary>A company's links to its other pages: contact page, card, message form, profile script, showroom, position.</summary>
        private static string Pages(int id, string host)
        {
            string site = "http://" + host;
            return "<p><a href=\"" + site + "/company/contact" + id + ".html\">联系方式</a> <a href=\"" + site + "/www/Js_Card_Info.php?UserID=" + id + "&Position=Company\">名片</a> "
                + "<a href=\"" + site + "/www/sendmessage/SendMail.php?UserID=" + id + "\">留言</a> <a href=\"/companyjs/" + id + ".js\">简介</a> "
                + "<a href=\"/showroom/s" + id + "/companyinfo/" + id + ".html\">公司信息</a> <a href=\"positionindex.jsp?position=" + id + "\">招聘职位</a></p>\n";
        }

        /// <summary>A catalog address, /catalog/item{trade}/{name}-{page}.html, searches that trade (its index) and gives that page.</summary>
        private static void Catalog(string path, NameValueCollection values)
        {
            Match catalog = Regex.Match(path, @"^/catalog/item(\d)/.*-(\d+)\.html$");
            if (catalog.Success)
            {
                values["category"] = Trades[int.Parse(catalog.Groups[1].Value)];
                values["page"] = catalog.Groups[2].Value;
            }
        }

        /// <summary>The address of another page of the same search: the page in the path (...-{page}.html) or page= in the query.</summary>
        private static string Address(string path, NameValueCollection values, Encoding encoding, int page)
        {
            if (Regex.IsMatch(path, @"-\d+\.html$"))
                return Regex.Replace(path, @"-\d+\.html$", "-" + page + ".html");
            string query = "page=" + page;
            foreach (string name in values.AllKeys)
                if (name != null && name.ToLower() != "page")
                    query += "&" + name + "=" + HttpUtility.UrlEncode(values[name], encoding);
            return path.Substring(path.LastIndexOf('/') + 1) + "?" + query;
        }
    }
}
