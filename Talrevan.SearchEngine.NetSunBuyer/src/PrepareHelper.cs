/*
 * Prepares a session for this site: it fetches the configured session page, pulls the hidden v_id
 * and v_digest form values out of the returned HTML with regular expressions, and builds the image
 * address for the sign-in form's v_secret parameter from both. The two values are kept in instance
 * fields.
 */
using System.Text;
using System.Text.RegularExpressions;
using Talrevan.SearchEngine.Core;
using Talrevan.SearchEngine.Core.Components;

namespace Talrevan.SearchEngine.NetSunBuyer
{
    public class PrepareHelper : Talrevan.SearchEngine.Core.PrepareHelper
    {
        private string v_id = string.Empty;

        private string v_digest = string.Empty;



        public PrepareHelper()
        {  }

        /// <summary>
        /// 准备Session(临时或者是实时）
        /// </summary>
        protected override void GetSession()
        {
            // When no prepare or session settings are configured, nothing is fetched and both
            // fields stay empty.
            if (this.SearchEngine.TargetWeb.Prepare != null && this.SearchEngine.TargetWeb.Prepare.Session != null)
            {
                string url = this.SearchEngine.TargetWeb.Prepare.Session.Url;
                HttpMethod method = this.SearchEngine.TargetWeb.Prepare.Session.Method;
                string encoding = this.SearchEngine.TargetWeb.Prepare.Session.Encoding;

                string html = this.SearchEngine.WebCatcher.GetPage(url, method, string.Empty, encoding);

                // The lazy capture stops at the first closing quote, and IgnoreCase accepts
                // upper-case attribute names.
                string idPattern = @"name=v_id value=""(.*?)""";
                string digestPattern = @"name=v_digest value=""(.*?)""";


                Regex r = new Regex(idPattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                // If there is no match, Groups[1].Value is an empty string, so the field becomes
                // empty rather than null.
                v_id = r.Match(html).Groups[1].Value;

                r = new Regex(digestPattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                v_digest = r.Match(html).Groups[1].Value;
                
                //匹配图片
                this.SearchEngine.TargetWeb.Prepare.SignInForm.Parameters["v_secret"].Src =
                    "http://www.netsun.com/bin/pic.cgi?color=000000&id=" + v_id + "&digest=" + v_digest;
            }
        }
    }
}
