// Stand-in for the target web sites (trade and job directories), which can't be reached here. It answers
// every host the search engines are pointed at (WebCatcher's server setting) with search result pages and
// company detail pages computed from a small data set and the request's parameters.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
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
            { "www.hc360.example", new object[] { "utf-8", 24 } },
            { "www.zh-hr.cn", new object[] { "gb2312", 29 } },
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
        /// /{site}/company/{id}... (e.g. /company/7.html, /company/7/contact.html) and the company pages of CompanyPage are a company's page;
        /// another /company/ path, or a path holding a second address (http:), is not found; any other path is a search.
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
            if (path.EndsWith("/pic.cgi"))
            {
                Picture(values["id"], context.Response);
                return;
            }
            Catalog(path, values);
            Match company = Regex.Match(path + request.Url.Query, CompanyPage, RegexOptions.IgnoreCase);
            string html;
            if (company.Success && int.Parse(company.Groups[1].Value) < 50)
                html = Detail(int.Parse(company.Groups[1].Value), host, encoding);
            else if (path.StartsWith("/company/") || path.Contains("http:"))
            {
                context.Response.StatusCode = 404;
                html = "<html><body>Not found</body></html>";
            }
            else
                html = Forms(host, path, values, context, encoding) ?? Results(path, values, (int)site[1], encoding);
            byte[] body = encoding.GetBytes(html);
            context.Response.ContentType = "text/html; charset=" + encoding.WebName;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        /// <summary>
        /// The companies whose name or trade holds the keyword (q, keyword, category or TypeID), one page of them:
        /// the page by page (from 1), ll/offset (from 0) or first/start (from 1); then a link to each page and one to the next page.
        /// </summary>
        private string Results(string path, NameValueCollection values, int size, Encoding encoding)
        {
            string keyword = values["q"] ?? values["keyword"] ?? values["category"] ?? values["TypeID"] ?? "";
            int offset = 0;
            if (values["page"] != null) offset = (int.Parse(values["page"]) - 1) * size;
            else if ((values["ll"] ?? values["offset"]) != null) offset = int.Parse(values["ll"] ?? values["offset"]);
            else if ((values["first"] ?? values["start"]) != null) offset = int.Parse(values["first"] ?? values["start"]) - 1;
            List<int> found = new List<int>();
            for (int id = 0; id < 50; id++)
                if (Name(id).Contains(keyword) || Trades[id % 10].Contains(keyword))
                    found.Add(id);
            StringBuilder html = new StringBuilder("<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=" + encoding.WebName + "\"></head><body>\n");
            html.Append("<p>共 " + found.Count + " 家企业</p>\n<ul>\n");
            for (int i = Math.Max(offset, 0); i < found.Count && i < offset + size; i++)
                html.Append("<li><a href=\"/company/" + found[i] + ".html\">" + Name(found[i]) + "</a></li>\n");
            html.Append("</ul>\n");
            for (int page = 1; page <= (found.Count + size - 1) / size; page++)
                html.Append("<a href=\"" + Address(path, values, encoding, page) + "\">" + page + "</a>\n");
            if (offset + size < found.Count)
                html.Append("<a href=\"" + Address(path, values, encoding, offset / size + 2) + "\"><b>下一页 Display more companies</b></a>\n");
            return html.Append("</body></html>").ToString();
        }

        /// <summary>The stand-in's own account on the sites that sign in.</summary>
        public const string Member = "member", Password = "secret";
        /// <summary>The hidden form state its ASP.NET pages give and take back (no + / =, which some engines post unencoded).</summary>
        private const string ViewState = "dDwtMTA4MzI3OTA2Mzs7Pg";
        private static readonly string[] SignInHosts = { "trade.jctrans.com", "www.netsun.com" };
        private readonly List<string> members = new List<string>();
        private int sessions = 1000;

        /// <summary>The code the verification picture of a sign-in session shows.</summary>
        public static string Code(string session)
        {
            return (int.Parse(session) * 7919 % 9000 + 1000).ToString();
        }

        /// <summary>
        /// The pages of the sites that post forms or sign in, or null for a plain search. .../login.* gives a
        /// session (cookie sid) and the form Form1 with its hidden fields, and takes the sign-in posted to it: the
        /// account, and where posted the view state and the picture's code (v_secret), else 403. The listings of
        /// the sign-in sites need a signed-in session. frmPesqEmpBras.aspx gives its search form and answers it
        /// posted back (later pages by __EVENTTARGET ..._ctlN); search_result.asp lists count_rec companies of the
        /// trade in the posted where_condition (#n#); elst_area.aspx?id= lists a city, five to a page;
        /// Per_Search.php gives the form postFrm holding the keyword.
        /// </summary>
        private string Forms(string host, string path, NameValueCollection values, HttpListenerContext context, Encoding encoding)
        {
            Cookie session = context.Request.Cookies["sid"];
            bool login = System.IO.Path.GetFileNameWithoutExtension(path) == "login";
            if (login && context.Request.HttpMethod == "GET")
            {
                string id = Interlocked.Increment(ref sessions).ToString();
                context.Response.AppendCookie(new Cookie("sid", id, "/"));
                return Form("Form1", path, "__VIEWSTATE", ViewState, "v_id", id, "v_digest", Guid.NewGuid().ToString("N"));
            }
            if (login)
            {
                if (values["username"] != Member || values["password"] != Password || (values["__VIEWSTATE"] ?? ViewState) != ViewState
                    || session == null || (values["v_secret"] ?? Code(session.Value)) != Code(session.Value))
                {
                    context.Response.StatusCode = 403;
                    return "<html><body>用户名、密码或验证码错误</body></html>";
                }
                lock (members)
                    members.Add(session.Value);
                return "<html><body>登录成功</body></html>";
            }
            lock (members)
                if (Array.IndexOf(SignInHosts, host) >= 0 && (session == null || !members.Contains(session.Value)))
                    return "<html><body>请先登录</body></html>";
            if (path.EndsWith("/frmpesqempbras.aspx"))
            {
                Match page = Regex.Match(values["__EVENTTARGET"] ?? "", @"_ctl(\d+)$");
                if (context.Request.HttpMethod == "GET" || (!page.Success && values["__VIEWSTATE"] != ViewState))
                    return Form("frmPesqEmpBras", path, "__VIEWSTATE", ViewState, "__EVENTTARGET", "", "txtProduto", values["txtProduto"] ?? "");
                return Results(path, new NameValueCollection { { "keyword", values["txtProduto"] }, { "page", page.Success ? page.Groups[1].Value : "1" } }, 10, encoding);
            }
            if (path.EndsWith("/search_result.asp"))
            {
                Match trade = Regex.Match(values["where_condition"] ?? "", @"#(\d+)#");
                if (!trade.Success)
                    return "<html><body>没有符合条件的企业</body></html>";
                return Results(path, new NameValueCollection { { "keyword", Trades[int.Parse(trade.Groups[1].Value)] } }, int.Parse(values["count_rec"]), encoding);
            }
            if (path.EndsWith("/elst_area.aspx"))
                return Results(path, new NameValueCollection { { "keyword", Cities[int.Parse(values["id"])] }, { "page", values["page"] ?? "1" } }, 5, encoding);
            if (path.EndsWith("/per_search.php"))
                return Form("postFrm", "Per_ListSearchResult.php", "keyword", values["keyword"] ?? "", "page", "1");
            return null;
        }

        /// <summary>A page holding one form of hidden fields (name, value, name, value, ...).</summary>
        private static string Form(string name, string action, params string[] fields)
        {
            StringBuilder html = new StringBuilder("<html><body>\n<form name=\"" + name + "\" method=\"post\" action=\"" + action + "\">\n");
            for (int i = 0; i < fields.Length; i += 2)
                html.Append("<input type=hidden name=" + fields[i] + " value=\"" + HttpUtility.HtmlAttributeEncode(fields[i + 1]) + "\">\n");
            return html.Append("</form>\n</body></html>").ToString();
        }

        /// <summary>The verification picture (PNG) of session id: its code in black on white.</summary>
        private static void Picture(string id, HttpListenerResponse response)
        {
            using (Bitmap picture = new Bitmap(80, 30))
            using (Graphics graphics = Graphics.FromImage(picture))
            using (Font font = new Font(FontFamily.GenericMonospace, 14))
            using (System.IO.MemoryStream png = new System.IO.MemoryStream())
            {
                graphics.Clear(Color.White);
                graphics.DrawString(Code(id), font, Brushes.Black, 8, 4);
                picture.Save(png, ImageFormat.Png);
                response.ContentType = "image/png";
                response.ContentLength64 = png.Length;
                response.OutputStream.Write(png.ToArray(), 0, (int)png.Length);
                response.Close();
            }
        }

        private static string Name(int id)
        {
            return Cities[id / 10] + Surnames[id % 10] + "氏" + Trades[id % 10] + "有限公司";
        }

        /// <summary>
        /// A company's page, its address on two lines; its e-mail is also written by a script one character at a time.
        /// A member's page (even id) shows the member mark home/mmt.png.
        /// </summary>
        private string Detail(int id, string host, Encoding encoding)
        {
            string person = Surnames[id % 10] + "先生";
            string email = "sales" + id + "@trade" + (id % 10) + ".example";
            string[][] rows = {
                new string[] { "name", "公司名称", Name(id) },
                new string[] { "person", "联系人", person },
                new string[] { "phone", "电话", "0" + (21 + id / 10) + "-5" + (1000000 + id * 7919 % 1000000) },
                new string[] { "fax", "传真", "0" + (21 + id / 10) + "-6" + (1000000 + id * 6007 % 1000000) },
                new string[] { "address", "地址", Cities[id / 10] + "市工业路" + (id + 1) + "号 <br> " + Provinces[id / 10] },
                new string[] { "province", "省份", Provinces[id / 10] },
                new string[] { "city", "城市", Cities[id / 10] },
                new string[] { "industry", "行业", Trades[id % 10] },
                new string[] { "web", "网址", "http://www.company" + id + ".example" },
                new string[] { "email", "Email", email },
            };
            StringBuilder html = new StringBuilder("<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=" + encoding.WebName + "\"><title>" + Name(id) + "</title></head><body>\n<table>\n");
            foreach (string[] row in rows)
                html.Append("<tr><td>" + row[1] + "：</td><td id=\"" + row[0] + "\">" + row[2] + "</td></tr>\n");
            html.Append("</table>\n" + (id % 2 == 0 ? "<img src=\"/home/mmt.png\">\n" : "") + Pages(id, host) + "电子邮件：<script>var mail_str='';");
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

        /// <summary>
        /// A catalog address, /catalog/item{trade}/{name}-{page}.html, searches that trade (its index) and gives that page;
        /// a listing address ending in /p{page}/ gives that page.
        /// </summary>
        private static void Catalog(string path, NameValueCollection values)
        {
            Match listing = Regex.Match(path, @"/p(\d+)/$");
            if (listing.Success)
                values["page"] = listing.Groups[1].Value;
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
