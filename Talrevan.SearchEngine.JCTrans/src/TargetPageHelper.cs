/*
 * Before the base class prepares a page's content, requests the site's online-check page. It uses
 * a separate WebCatcher and the target page's encoding, then returns the base result unchanged.
 */
using System.Text;
using Talrevan.SearchEngine.Core.Components;
using Talrevan.SearchEngine.Core;

namespace Talrevan.SearchEngine.JCTrans
{
    /// <summary>
    /// 网页级助手类
    /// </summary>
    public class TargetPageHelper:Core.TargetPageHelper
    {
        /// <summary>
        /// 实例化网页级助手类
        /// </summary>
        public TargetPageHelper()
        { }

        /// <summary>
        /// 获取已经经过串联规则处理的页面内容
        /// </summary>
        /// <param name="url">将导致该页面被访问的URL</param>
        /// <returns>页面内容</returns>
        protected override string PrepareContent(ref TargetUrlGroup url)
        {
            // url.PageId is the key into TargetPages.
            TargetPage currentPage = SearchEngine.TargetWeb.TargetPages[url.PageId];
            string webEncoding = currentPage.Encoding;
            WebCatcher webCatcher = new WebCatcher();
            // The response is discarded; only the request itself matters here.
            webCatcher.GetPage("http://trade.jctrans.com/jcControl/IsOnline.aspx", HttpMethod.Get, string.Empty, webEncoding);

            return base.PrepareContent(ref url);
        }
    }
}
