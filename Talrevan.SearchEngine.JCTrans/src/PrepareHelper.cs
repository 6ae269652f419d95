/*
 * Signs in to the target site in two steps that share the viewStateValue field. GetSession fetches
 * the configured session page and parses it with MSHTML. It then reads the hidden __VIEWSTATE
 * input of the sign-in form. SignIn posts the configured form parameters together with that value.
 * GetSession must therefore run before SignIn, or the value sent is empty.
 */
using System;
using System.Text;
using Talrevan.SearchEngine.Core;
using Talrevan.SearchEngine.Core.Components;

using mshtml;
using System.Windows.Forms;
namespace Talrevan.SearchEngine.JCTrans
{
    /// <summary>
    /// 准备助手类
    /// </summary>
    public class PrepareHelper:Core.PrepareHelper
    {

        /// <summary>
        /// Stays empty when no session is configured or the form is not found. In that case SignIn
        /// posts an empty __VIEWSTATE.
        /// </summary>
        private string viewStateValue = string.Empty;

        /// <summary>
        /// 获取当前页面会话
        /// </summary>
        protected override void GetSession()
        {
            if (SearchEngine.TargetWeb.Prepare != null && SearchEngine.TargetWeb.Prepare.Session != null)
            {
                string sessionFormUrl = SearchEngine.TargetWeb.Prepare.Session.Url;
                HttpMethod method = SearchEngine.TargetWeb.Prepare.Session.Method;
                string webEncoding = SearchEngine.TargetWeb.Prepare.Session.Encoding;
                // The page is requested with empty form data, using the session's own method and
                // encoding.
                string content = SearchEngine.WebCatcher.GetPage(sessionFormUrl, method, string.Empty, webEncoding);

                HTMLDocumentClass document = new HTMLDocumentClass();
                IHTMLDocument2 doc = (IHTMLDocument2)document;
                // Writing the HTML into an MSHTML document lets the forms collection be queried
                // like a browser DOM.
                doc.write(new object[] { content });

                mshtml.IHTMLFormElement signInForm;
                if (SearchEngine.TargetWeb.Prepare.SignInForm.FormName.Length > 0)
                {
                    signInForm = (mshtml.IHTMLFormElement)doc.forms.item(SearchEngine.TargetWeb.Prepare.SignInForm.FormName, SearchEngine.TargetWeb.Prepare.SignInForm.FormIndex);
                }
                else
                {
                    // With no FormName, FormIndex must parse as an integer and selects the form by
                    // position. A non-numeric FormIndex makes int.Parse throw.
                    signInForm = (mshtml.IHTMLFormElement)doc.forms.item(int.Parse(SearchEngine.TargetWeb.Prepare.SignInForm.FormIndex), 0);
                }
                if (null == signInForm)
                {
                    // Leaves viewStateValue as it was, so a later SignIn reuses any earlier value.
                    return;
                }

                HTMLFormElementClass formClass = (HTMLFormElementClass)signInForm.elements;
                IHTMLInputHiddenElement viewState = (IHTMLInputHiddenElement)formClass.item("__VIEWSTATE", 0);

                viewStateValue = viewState.value;
                
            }
        }

        /// <summary>
        /// 登录目标网站
        /// </summary>
        /// <returns>登录成功返回true，登录失败返回false</returns>
        protected override bool SignIn()
        {
            if (SearchEngine.TargetWeb.Prepare == null || SearchEngine.TargetWeb.Prepare.SignInForm == null)
            {
                // Having no sign-in form counts as success, so preparation continues without
                // logging in.
                return true;
            }

            if (SearchEngine.TargetWeb.Prepare.SignInForm.IsNeedValidateCode)
            {
                using (Talrevan.SearchEngine.Core.UI.SignInDialog dlg = new Talrevan.SearchEngine.Core.UI.SignInDialog())
                {
                    dlg.SearchEngine = SearchEngine;
                    dlg.SignInForm = SearchEngine.TargetWeb.Prepare.SignInForm;
                    // Cancelling the dialog aborts the sign-in with false, and no form is posted.
                    if (dlg.ShowDialog() != DialogResult.OK)
                    {
                        return false;
                        
                    }
                }
            }

            {
                
                string formData = string.Empty;
                foreach (Parameter param in SearchEngine.TargetWeb.Prepare.SignInForm.Parameters)
                {
                    // Names are URL-encoded but values are appended as they are. The first pair
                    // gets no leading ampersand, so parameters a=1 and b=2 give
                    // "a=1&b=2&__VIEWSTATE=...".
                    if (formData.Length == 0)
                        formData = System.Web.HttpUtility.UrlEncode(param.Name) + "=" + param.Value;
                    else
                        formData += "&" + System.Web.HttpUtility.UrlEncode(param.Name) + "=" + param.Value;
                }
                formData = formData+"&__VIEWSTATE=" + viewStateValue;
                string formAction = SearchEngine.TargetWeb.Prepare.SignInForm.Action;
                string formEncoding = SearchEngine.TargetWeb.Prepare.SignInForm.Encoding;
                HttpMethod method = SearchEngine.TargetWeb.Prepare.SignInForm.Method;
                // The response is not inspected, so true only means the post was sent.
                SearchEngine.WebCatcher.GetPage(formAction, method, formData, formEncoding);
               return true;
            }
        }
    
    }
}
