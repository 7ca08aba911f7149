/*
 * Logs a user into a property listing site and starts listing submissions, keeping one parsed page
 * between the steps. LoginProc downloads the login form into curPage and fills in the credentials.
 * When the form has a code field it asks the user for an image code, and InputImageCodeCallback
 * later finishes the login through SubmitLogin; otherwise SubmitLogin runs at once. SubmitLogin
 * reports through LoginCallback and, when one is set, the pending code handler. PostHouseData
 * opens the sale or rent form and reports each outcome through PostNext, with GetErrorMessage
 * pulling a readable message out of failure pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Drawing;
using System.IO;

using Openlab.Common;
using Openlab.Utils;
using Openlab.Utils.Html;

namespace HouseClient
{    
    public class Fc0916Post : HousePostBase
    {
        string loginUrl = "http://www.0916fc.com/user/login.aspx";
        /// <summary>
        /// Parsed login form. LoginProc must fill it before SubmitLogin posts it, so both steps
        /// work on the same field values.
        /// </summary>
        HousePostWebPage curPage = null; 
        string Tag = "Fc0916Post.";
        string sellUrl = "http://www.0916fc.com/user/edit_cs.aspx";
        string rentUrl = "http://www.0916fc.com/user/edit_cs.aspx?czorcs=1";

        public Fc0916Post()
            : base(Encoding.UTF8)
        {
        }
       

        protected override void LoginProc()
        {
            string body = PostHelper.DownloadString(loginUrl);
            if (!string.IsNullOrEmpty(body))
            {
                curPage = HousePostWebPage.Create(body);
                curPage.SetValue("TextBox1", this.CurrentSiteUser.UserName);
                curPage.SetValue("TextBox2", this.CurrentSiteUser.Password);
                // The code field TextBox3 appears only on some login pages, and its presence
                // decides whether the user is asked for an image code first.
                TextField validField = curPage.GetFieldByName("TextBox3");
                if (validField != null)
                {
                    this.UserInputImageCode(new InputImageCodeArgs(this, ReGetImageCode(), "请输入登录验证码"));
                }
                else
                {
                    this.SubmitLogin(string.Empty);
                }
            }
            else
            {
                this.LoginCallback(false, "请确认网络连接是否正确，并且检查服务是否打开");
            }          
        }

        public override void InputImageCodeCallback(string imageCode, Action<bool, string> callback)
        {
            // The handler is stored so SubmitLogin can answer it once the server replies. When
            // _isLogin is already true, the handler is only stored and nothing is posted.
            InputImageCodeCallbackHandler = callback;
            if (!_isLogin)
            {
                this.SubmitLogin(imageCode);
            }
        }

        public override Image ReGetImageCode()
        {
            string url = "http://www.0916fc.com/zujian/code.aspx";
            return this.PostHelper.GetImage(url, loginUrl, null);
        }

        public override void ReGetImageCode(Action<Image> callback)
        {
            callback(ReGetImageCode());
        }

        private void SubmitLogin(string imgCode)
        {
            if (!string.IsNullOrEmpty(imgCode))
            {
                curPage.SetValue("TextBox3", imgCode);
            }
            string html = null;

            // An image submit button sends its click point as name.x and name.y, so these two
            // fields make the post look like a click on ImageButton1 at (14, 13).
            curPage.SetValue("ImageButton1.x", "14");
            curPage.SetValue("ImageButton1.y", "13");


            // The form action is resolved against the login URL, so a relative action posts back
            // to the same site.
            string url = HousePostBase.GetContextUrl(loginUrl, curPage.Form.GetAttributeString("action", string.Empty));
            this.PostHelper.PostForm(url, curPage, out html);
            if (!string.IsNullOrEmpty(html))
            {
                // Either marker counts as a logged-in page. Any other non-empty reply is treated
                // as a failure and searched for a message.
                if (html.Contains("成功") || html.Contains("top.asp"))   //成功
                {
                    if (InputImageCodeCallbackHandler != null)
                    {
                        InputImageCodeCallbackHandler(true, string.Empty);
                        // Each handler is cleared right after its single call, so one code prompt
                        // is answered at most once per submission.
                        InputImageCodeCallbackHandler = null;
                    }
                    this.LoginCallback(true, string.Empty);
                }
                else
                {
                    string alertMsg = GetErrorMessage(html, "SubmitLogin");//获取提示信息                    
                    // A code-related message goes back to the code prompt with false, and
                    // LoginCallback is not called. Any other failure answers the prompt with true
                    // and fails the login.
                    if (alertMsg.Contains("验证码") && InputImageCodeCallbackHandler != null)
                    {
                        InputImageCodeCallbackHandler(false, alertMsg);
                        InputImageCodeCallbackHandler = null;
                    }
                    else
                    {
                        if (InputImageCodeCallbackHandler != null)
                        {
                            InputImageCodeCallbackHandler(true, string.Empty);
                            InputImageCodeCallbackHandler = null;
                        }
                        this.LoginCallback(false, alertMsg);
                    }
                }
            }
            else
            {
                this.LoginCallback(false, "请确认网络连接是否正确，并且检查服务是否打开");
            }
        }

        /// <summary>
        /// Logs the full body under Tag and flag. It then returns the first non-empty result from
        /// this order: the text inside alert('...'), the text inside alert("..."), the first li
        /// element, the first table element, and finally StringResource.FormError. For example, a
        /// body containing alert('x') gives x.
        /// </summary>
        private string GetErrorMessage(string body, string flag)
        {
            string message = null;

            LogManager.Error(Tag + flag + ":" + body);
            body.TrySubString("alert('", "'", out message);
            if(string.IsNullOrEmpty(message)){
                body.TrySubString("alert(\"", "\"", out message);
            }
            if (string.IsNullOrEmpty(message))
            {
                HtmlDocument doc = HtmlDocument.Create(body);

                List<HtmlElement> nodes = doc.GetElementsByTagName("li");
                if (nodes.Count > 0)
                {
                    message = nodes[0].Text.Trim();
                }

                if (string.IsNullOrEmpty(message))
                {
                    List<HtmlElement> tableNodes = doc.GetElementsByTagName("table");
                    if (tableNodes.Count > 0)
                    {
                        message = tableNodes[0].Text.Trim();
                    }
                }
                if (string.IsNullOrEmpty(message))
                {
                    message = StringResource.FormError;
                }

            }
            return message;
        }

        #region 发布
        public override bool CheckLogin()
        {
            return base.CheckLogin(this.sellUrl, "小区名称");
        }

        protected override void PostHouseData()
        {
            // Second-hand listings use the sale form, and every other data type uses the rent
            // form.
            CurUrl = (CurrentHouseData.DataType == HouseDataType.SecondHand) ? this.sellUrl : this.rentUrl;
            string body = this.PostHelper.DownloadString(CurUrl);
            if (!string.IsNullOrEmpty(body))
            {  
                if (body.Contains("标题："))
                {
                    this.PostNext("此功能还未完成");
                }
                else if (body.Contains("请完善您的资料"))
                {
                    // This marker means the site wants the account profile completed first, so the
                    // item ends with a message naming the site.
                    this.PostNext("请登录[" + this.WebSite.SiteName + "] 请完善您的个人信息");
                }
                else
                {
                    // Any other page is treated as an error page, and its extracted message ends
                    // the item.
                    string errorMessage = GetErrorMessage(body, "PostHouseData");
                    this.PostNext(errorMessage);
                }
            }
            else
            {
                this.PostNext("请确认网络连接是否正确，并且检查服务是否打开");
            }
        }
        #endregion 
    }
}
