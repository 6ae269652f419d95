/*
 * Builds a result's text from the site's company page, plus the position page when the
 * base-prepared content links to a position id. Both downloads are decoded as gb2312 and
 * normalised alike before joining.
 */
using System;
using Talrevan.SearchEngine.Core;
using Talrevan.SearchEngine.Core.Components;
using System.Text.RegularExpressions;

namespace Talrevan.SearchEngine.ZHHR {
    public class TargetPageHelper : Talrevan.SearchEngine.Core.TargetPageHelper {
        public TargetPageHelper() : base() {
        }

        protected override string PrepareContent(ref TargetUrlGroup url) {
            // Swapping positionindex.jsp for company.jsp in the first target URL gives the company
            // page; a path without it is fetched unchanged.
            string urlString = url.TargetUrls[0].Path.Replace("positionindex.jsp", "company.jsp");
            WebCatcher wc = new WebCatcher();
            string content = wc.GetPage(urlString, HttpMethod.GET, string.Empty, "gb2312");
            content = content.Replace("\"", "'").Replace("　", " ").Replace("：", ":").Replace("，", ",");

            string urlContent = base.PrepareContent(ref url);
            //再次获取招聘信息
            Regex pattern = new Regex(@"positionindex.jsp\?position=(\d+)", RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);
            Match match = pattern.Match(urlContent);

            if (match.Success) {
                string position = match.Groups[1].Value;
                urlString = "http://www.zh-hr.cn/jsp/person/ckzw/position.jsp?position=" + position;
                
                wc = new WebCatcher();
                string hrContent = wc.GetPage(urlString, HttpMethod.GET, string.Empty, "gb2312");
                hrContent = hrContent.Replace("\"", "'").Replace("　", " ").Replace("：", ":").Replace("，", ",");
                //合并描述
                content += hrContent;
            }

            // The base-prepared content is used only to find the position id and is not in the
            // returned text.
            return content;
        }


    }
}
