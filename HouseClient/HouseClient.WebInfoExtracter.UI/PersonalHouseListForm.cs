/*
 * Renders crawled personal house listings as generated HTML inside a WebBrowser and routes clicks
 * on that HTML back to C# handlers. The constructor navigates to about:blank; the first
 * DocumentCompleted injects a stylesheet and a script, then LoadData queries DataAccess with
 * _searchArgs, fills _currPageHouseDic, rewrites the body and binds element events by name or id.
 * Filter, pager, search and bulk actions change _searchArgs or the stored data and call LoadData
 * again, which rebuilds and rebinds the whole page. SpiderManager events and the UnreadHouse
 * callback arrive from outside and go through wb_HouseList.Invoke to patch single listing tables
 * or counters. _currPageHouseDic is the shared link between rendered rows, which carry houseId
 * attributes, and their RemindHouseInfo objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using HouseClient.UI.Controls;
using HouseClient.WebInfoExtracter.UI.HouseList;
using HouseClient.WebInfoExtracter.Properties;
using System.Threading;
using HouseClient.Common;
using HouseClient.WebInfoExtracter;
using HouseClient;
using HouseCommon.Domain;
namespace HouseClient.WebInfoExtracter.UI
{
    /// <summary>
    /// 显示 pageData 详细信息委托
    /// </summary>
    public delegate void ShowHouseViewDetailForPersonalHouse(WebSiteKey webSiteKey, WebSiteType type, string url, string id, string ft, int houseId);



    /// <summary>
    /// 房源列表，以列表形式显示房源详细信息
    /// </summary>
    public class PersonalHouseListForm : Form
    {
        /// <summary>
        /// 显示所有抓取的房源信息
        /// </summary>
        private Panel mainPanel;

        /// <summary>
        /// 显示所有抓取的房源信息
        /// </summary>
        private WebBrowser wb_HouseList;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Releases the designer container only on an explicit dispose, then lets the base Form
        /// release the panel, the browser and the window handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainPanel = new System.Windows.Forms.Panel();
            this.wb_HouseList = new System.Windows.Forms.WebBrowser();
            this.mainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.Controls.Add(this.wb_HouseList);
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.Location = new System.Drawing.Point(0, 0);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(1331, 622);
            this.mainPanel.TabIndex = 0;
            // 
            // wb_HouseList
            // 
            this.wb_HouseList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wb_HouseList.Location = new System.Drawing.Point(0, 0);
            this.wb_HouseList.MinimumSize = new System.Drawing.Size(20, 20);
            this.wb_HouseList.Name = "wb_HouseList";
            this.wb_HouseList.Size = new System.Drawing.Size(1331, 622);
            this.wb_HouseList.TabIndex = 0;
            // 
            // PersonalHouseListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1331, 622);
            this.Controls.Add(this.mainPanel);
            this.Name = "PersonalHouseListForm";
            this.Text = "HouseListForm";
            this.mainPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// 是否初始化 WebBrowser了
        /// </summary>
        private bool _hasInitWebBrowser = false;

        /// <summary>
        /// 新房源数量
        /// </summary>
        private int _newHouseDataCount = 0;

        /// <summary>
        ///  显示经纪人窗体
        /// </summary>
        private ShowIsagentFrom _showIsagentFrom = new ShowIsagentFrom();

        /// <summary>
        ///  监控窗体
        /// </summary>
        private MonitorForm _monitorForm = new MonitorForm();

        /// <summary>
        /// 导出Excel窗体
        /// </summary>
        private ExportExcelForm _exportExcelForm = new ExportExcelForm();

        /// <summary>
        ///  默认显示在关键词搜索框的值
        /// </summary>
        private string _defTxtKeywordValue = "输入搜索内容";

        /// <summary>
        /// 当前显示数据  HouseId - PageData
        /// </summary>
        private Dictionary<int, RemindHouseInfo> _currPageHouseDic;

        /// <summary>
        /// 搜索参数
        /// </summary>
        private SearchArgs _searchArgs = new SearchArgs();

        /// <summary>
        ///  WebBrowser 操作锁
        /// </summary>
        private object _webBrowserLock = new object();

        public event ShowHouseViewDetailForPersonalHouse ShowHouseViewDetailForPersonalHouse = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public PersonalHouseListForm()
        {
            // Must run first, because every later line reads wb_HouseList, which does not exist
            // until the designer code creates it.
            this.InitializeComponent();

            // Assigned with "=", so this form's SetUnreadCount replaces any callback already
            // stored there. UnreadHouse then calls back into this form when counts change.
            UnreadHouse.SetUnreadCountAct = SetUnreadCount;


            // 爬虫提醒管理类 -> 新房源类型事件
            SpiderManager.GetNewHouseDataHandler += GetNewHouseDataHandler;

            // 爬虫提醒管理类 -> 获取详细页面信息 事件
            SpiderManager.GetDetailedHouseInfoHandler += GetDetailedHouseInfoHandler;

            // 爬虫提醒管理类 -> 房源在黑名单中 事件
            SpiderManager.GetDetailedInBlackListHandler += GetDetailedInBlackListHandler;

            // 设置调用 wb_HouseList_Init 方法
            this.wb_HouseList.DocumentCompleted += wb_HouseList_Init;
            // Loading about:blank gives the browser a real, empty document. Its DOM is only usable
            // once DocumentCompleted fires, so all setup starts in wb_HouseList_Init instead of
            // here.
            this.wb_HouseList.Navigate("about:blank");
        }

        /// <summary>
        /// wb_HouseList 初始化方法
        /// </summary>
        private void wb_HouseList_Init(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // 取消 wb_HouseList_Init 的DocumentCompleted 调用
            this.wb_HouseList.DocumentCompleted -= wb_HouseList_Init;

            // Together with the unsubscribe just above, this flag makes sure the stylesheet and
            // script are injected once. A second DocumentCompleted would otherwise append a
            // duplicate script and rebuild the page.
            if (_hasInitWebBrowser)
            {
                return;
            }

            _hasInitWebBrowser = true;

            #region 样式
            // The class and id selectors here must match the markup emitted by BuildHtml and by
            // the ToHtml methods of the search arguments. Three background images are spliced in
            // from Resources paths, so those values end up inside url('...') literals.
            string css = @"
                            <style>
                                    body
                                    {
                                        font-size: 12px;
                                        font-family: Arial,Helvetica, '宋体' ,sans-serif;
                                        color: #333;
                                        background: #fff;
                                        margin: 0;
                                    }
                                    form
                                    {
                                        margin: 0;
                                        padding: 0;
                                    }
                                    a:link
                                    {
                                        color: #0041D9;
                                        text-decoration: none;
                                        outline: none;
                                    }
                                    a:visited
                                    {
                                        color: #0041D9;
                                        text-decoration: none;
                                        outline: none;
                                    }
                                    a:hover
                                    {
                                        color: #f60;
                                        text-decoration: underline;
                                        outline: none;
                                    }
                                    a:active
                                    {
                                        color: #0041D9;
                                        text-decoration: none;
                                        outline: none;
                                    }
                                    a
                                    {
                                        cursor: pointer;
                                    }
                                    img
                                    {
                                        border: none;
                                    }
                                    #container
                                    {
                                        width: 970px;
                                        margin: auto;
                                        z-index: 0;
                                        float: left;
                                        position: relative;
                                    }
                                    div.container
                                    {
                                        margin-left: 55px;
                                    }
                                    div.search-result2
                                    {
                                        display: block;
                                    }
                                    div.keywords352
                                    {
                                        position: relative;
                                        background: url('" + Resources.filter_Path + @"') 0 0 repeat-x;
                                        height: 34px;
                                        padding-left: 13px;
                                        margin-bottom: 0;
                                        border-right: 1px solid #EBEBEB;
                                        border-left: 1px solid #EBEBEB;
                                    }
                                    div.keywords352 .keywordform
                                    {
                                        float: left;
                                        margin-top: 5px;
                                        padding-left: 20px;
                                        position: relative;
                                    }
                                    div.keywords352 .kw
                                    {
                                        height: 14px;
                                        border: 1px #999 solid;
                                        width: 180px;
                                        padding: 3px 2px 2px 2px;
                                        color: #999;
                                    }
                                    div.keywords352 .kw.typing
                                    {
                                        color: #000;
                                    }
                                    div.keywords352 .kw.default
                                    {
                                        color: #EB6100;
                                    }
                                    div.keywords352 .search
                                    {
                                        font-size: 12px;
                                        line-height: 12px;
                                        font-size: 12px;
                                        line-height: 12px;
                                        padding-top: 2px;
                                        width: 47px;
                                        height: 21px;
                                        overflow: hidden;
                                        text-indent: -9999px;
                                        background: url('" + Resources.list_searchbar_bg3_Path + @"') no-repeat left -213px;
                                        border: none;
                                        cursor: pointer;
                                    }
                                    div.keywords352 .asline
                                    {
                                        float: left;
                                        position: relative;
                                        margin-top: 7px;
                                        margin-left: 10px;
                                        height: 20px;
                                        border-left: 1px solid #DDD;
                                        border-right: 1px solid #FFF;
                                    }
                                    #condmenu
                                    {
                                        font-size: 12px;
                                        float: left;
                                        padding-left: 2px;
                                    }
                                    #condmenu a
                                    {
                                        float: left;
                                        position: relative;
                                        margin-top: 10px;
                                        margin-right: 9px;
                                        white-space: nowrap;
                                        color: #0041D9;
                                    }
                                    #condmenu strong
                                    {
                                        float: left;
                                        position: relative;
                                        margin-top: 10px;
                                        margin-right: 9px;
                                        color: #eb6100;
                                    }
                                    #newhuosecount
                                    {
                                        font-size: 12px;
                                        float: right;
                                        /*margin-left: 40px;*/
                                        margin-top: 5px;
                                        width: 360px;
                                        /*background-color:Green*/
                                    }
                                    #newhuosecount strong
                                    {
                                        margin-top: 10px;
                                        margin-left: 3px;
                                        margin-right: 3px;
                                        color: #eb6100;
                                    }
                                    div.fcklinks
                                    {
                                        border-right: 1px solid #EBEBEB;
                                        border-left: 1px solid #EBEBEB;
                                        border-bottom: 1px solid #EBEBEB;
                                    }
                                    .condition_links2
                                    {
		                            /*
                                        position: relative;
                                        z-index: 150;
		                            */
                                        width: 968px;
                                        margin-bottom: 9px;
                                    }
                                    .condition_link2_def
                                    {
                                        margin-top: 0;
                                    }
                                    .condition_link2_metro
                                    {
                                        margin-top: 8px;
                                        background-color: #fff;
                                    }
                                    .condition_append
                                    {
                                        position: relative;
                                        width: 968px;
                                        height: 32px;
                                        border-bottom: 1px solid #e0e0e0;
                                    }
                                    .condition_append_top
                                    {
                                        margin-top: 8px;
                                        background: url('" + Resources.filter_bg_5x150_Path + @"') repeat-x bottom;
                                    }
                                    .condition_append_bottom
                                    {
                                        background-color: #fff;
                                        border-top: none;
                                    }
                                    .condition_append .search_mode_icon
                                    {
                                        width: 20px;
                                        height: 20px;
                                        position: relative;
                                        left: 14px;
                                        top: 5px;
                                    }
                                    .condition_links2 .search_mode_icon
                                    {
                                        width: 20px;
                                        height: 20px;
                                        position: absolute;
                                        left: 14px;
                                        top: 10px;
                                    }
                                    .condition_links2 a:hover
                                    {
                                        color: #eb6100;
                                        background: transparent;
                                    }
                                    .condition_append .condition_title1 a:link, .condition_append .condition_title1 a:visited
                                    {
                                        color: #000;
                                    }
                                    .condition_append .container1 a:hover, .condition_append .condition_title1 a:hover
                                    {
                                        text-decoration: underline;
                                    }
                                    .condition_links2 div
                                    {
                                        line-height: 25px;
                                        line-height: 24px;
                                        font-size: 12px;
                                        color: #0041D9;
                                    }
                                    .condition_links2 div.condition_title
                                    {
                                        position: absolute;
                                        left: 15px;
                                        width: 42px;
                                        color: #000;
                                    }
                                    .condition_links2 div strong
                                    {
                                        margin-right: 12px;
                                        margin-right: 9px;
                                        color: #eb6100;
                                    }
                                    .condition_links2 div a, .condition_append div a
                                    {
                                        margin-right: 12px;
                                        margin-right: 9px;
                                        white-space: nowrap;
                                    }
                                    .condition_links2 div.sub
                                    {
                                        margin-left: 55px;
                                        padding: 0 0 0 6px;
                                        border: 1px solid #dbdbdb;
                                        margin-right: 10px;
                                    }
                                    .conditionLink_indep
                                    {
                                        border-right: 1px solid #EBEBEB;
                                        border-left: 1px solid #EBEBEB;
                                        margin-bottom: 0;
                                    }
                                    div.condition_fake_indep
                                    {
                                        border-left: 1px solid #EBEBEB;
                                        border-right: 1px solid #EBEBEB;
                                        height: 9px;
                                        overflow: hidden;
                                    }
                                    .condition_links2 div.containerprice
                                    {
                                        margin-left: 55px;
                                    }
                                    .condition_links2 div.containerprice a
                                    {
                                        margin-right: 6px;
                                        margin-right: 4px;
                                        margin-right: 2px;
                                    }
                                    .condition_links2 div.containerprice .pricecond
                                    {
                                        line-height: 26px;
                                    }
                                    .condition_links2 div.containerprice .pricecond input
                                    {
                                        width: 32px;
                                        width: 26px;
                                        height: 16px;
                                    }
                                    .condition_links2 div.containerprice .pricecond input.smit
                                    {
                                        width: 36px;
                                        width: 35px;
                                        padding-left: 2px;
                                        width: 33px;
                                        height: 22px;
                                        padding-top: 2px;
                                    }
                                    .isagent
                                    {
                                        color: blue;
                                        text-decoration: underline;
                                        cursor: pointer;
                                    }
                                    .title
                                    {
                                        font-weight: normal;
                                        font-size: 12px;
                                        color: blue;
                                        text-decoration: underline;
                                        cursor: pointer;
                                    }
                                    .contactus
                                    {
                                        margin-top: 30px;
                                        margin-left: 10px;
                                        margin-right: 20px;
                                        float: left;
                                        font-size: 12px;
                                        color:Gray;
                                    }
                                    .pager
                                    {
                                        margin-top: 30px;
                                        margin-left: 10px;
                                        margin-right: 20px;
                                        float: right;
                                        font-size: 12px;
                                    }
                                    .pager a
                                    {
                                        color: #0041D9;
                                    }
                                    .config
                                    {
                                        float: left;
                                        position: relative;
                                        width: 200px;
                                        border: 5px solid #EBEBEB;
                                        margin-top: 2px;
                                        margin-left: 30px;
                                        padding-top: 20px;
                                        padding-bottom: 30px;
                                        font-size: 12px;
                                    }
                                    .config .configbut
                                    {
                                        padding-top: 20px;
                                        padding-left: 50px;
                                    }
                                    .config .configmsg
                                    {
                                        margin-top: 40px;
                                        margin-left: 15px;
                                        margin-right: 6px;
                                    }
                                    .config a
                                    {
                                        color: #0041D9;
                                        text-decoration: underline;
                                    }
                                    
                                    .shortcutofkeywords
                                    {
                                        position: absolute;
                                        left: 20px;
                                        top: 21px;
                                        width: 300px;
                                        background-color: #FFF;
                                        border: 1px solid black;
                                        z-index: 9;
                                        font-size: 12px;
                                        display: none;
                                    }
                                </style>
                                
                            ";
            #endregion


            // The managed HtmlDocument wrapper has no API for adding style sheets, so the
            // underlying mshtml document is used. createStyleSheet("", -1) appends a new empty
            // sheet at the end of the collection, and its cssText is then set to the block above.
            mshtml.IHTMLDocument2 doc = (mshtml.IHTMLDocument2)DotNetHtmlHelper.GetDomDocument(wb_HouseList.Document);
            // The returned sheet lives in the document head, not the body. It therefore survives
            // every later InnerHtml replacement of the body, and the styles never need to be
            // re-applied.
            mshtml.IHTMLStyleSheet ss = doc.createStyleSheet("", -1);
            ss.cssText = css;

            #region js
            // These global functions are the targets of the inline handlers written by BuildHtml
            // (onclick, onblur, onmouseover) and of LoadData's InvokeScript call. Renaming any of
            // them means changing the matching strings in the C# builders too.
            string js = @"
                            function txtKeywordOnclick(defaultValue) {
                                var v = document.getElementById(""txt_Keyword"").value;
                                if (defaultValue == v) {
                                    document.getElementById(""txt_Keyword"").value = """";   
                                }
                            }

                            function InitDivKeywords() {
                                var div_Keywords = document.getElementById('div_Keywords');
                                var txt_Keyword = document.getElementById('txt_Keyword');
                                div_Keywords.style.width = txt_Keyword.offsetWidth;
                                div_Keywords.style.top = txt_Keyword.style.top + 22;
                                div_Keywords.style.left = txt_Keyword.style.left + 20;
                            }

                            function showControl(divId,isShow) {
                                if (isShow) {
                                    document.getElementById(divId).style.display = 'block';
                                }
                                else
                                {
                                    document.getElementById(divId).style.display = 'none';
                                }
                            }

                            function searchForShortcutofkeywords(txt) {
                                showControl('div_Keywords',false);
                                document.getElementById('txt_Keyword').value = txt;
                                document.getElementById('but_Search').click();
                            }


                            function moveoverItem(id)
                            {
                                document.getElementById('Table_DataItem_'+id).style.backgroundColor='#d2ffa6';
                                if(document.getElementById('span_item_oper_'+id) != null)
                                {
                                    document.getElementById('span_item_oper_'+id).style.display = '';
                                }
                            }

                            function moveoutItem(id)
                            {
                                document.getElementById('Table_DataItem_'+id).style.backgroundColor='';
                                if(document.getElementById('span_item_oper_'+id) != null)
                                {
                                    document.getElementById('span_item_oper_'+id).style.display = 'none';
                                }
                            }

                            ";
            // The script is added as a DOM element in the head rather than as body HTML. Because
            // LoadData later replaces only the body, the functions stay defined across every
            // reload.
            HtmlElement script = wb_HouseList.Document.CreateElement("script");
            // Setting the "text" attribute gives the element its source code before it is
            // inserted, so the functions are defined as soon as it joins the head.
            script.SetAttribute("type", "text/javascript");
            script.SetAttribute("text", js);
            wb_HouseList.Document.GetElementsByTagName("head")[0].AppendChild(script);
            #endregion

            // Turns off the browser's own right-click menu, so the generated page behaves like
            // part of the form rather than a web page.
            this.wb_HouseList.IsWebBrowserContextMenuEnabled = false;

            // 加载数据
            LoadData();
        }

        /// <summary>
        ///  加载数据
        /// </summary>
        private void LoadData()
        {
            // One delegate holds the whole refresh so it runs as a single unit on the browser's
            // thread. LoadData is reached both from DOM click handlers and from SpiderManager
            // notifications.
            MethodInvoker mi = delegate
            {
                try
                {
                    // The order matters. LoadHouseData refreshes _currPageHouseDic before
                    // BuildHtml renders from it. BindEvent must come after BuildHtml, because
                    // replacing the body throws away the old elements and every handler attached
                    // to them.
                    LoadHouseData();
                    BuildHtml();
                    BindEvent();
                    // After a reload the list already includes the houses that were counted, so
                    // the counter goes back to 0. SetNewHouseCount then overwrites the number
                    // BuildHtml rendered, which was the value before the reset.
                    _newHouseDataCount = 0;
                    SetNewHouseCount();
                    // 初始化输入搜索内容的位置
                    wb_HouseList.Document.InvokeScript("InitDivKeywords");
                }
                catch (Exception e)
                {
                    HouseClient.Common.RemindLogManager.Error(e.ToString());
                    // Rethrowing makes Invoke pass the failure back to the outer catch below,
                    // which swaps the page for the error message and the repair button.
                    throw;
                }
            };
            try
            {
                // Control.Invoke runs the delegate synchronously on the thread that owns the
                // browser and passes any exception from it back to this caller.
                this.wb_HouseList.Invoke(mi);
            }
            catch (Exception e)
            {
                // The delegate has already logged the same exception once, so a failed refresh
                // leaves two log entries.
                HouseClient.Common.RemindLogManager.Error(e.ToString());
                // Fallback page shown when the list can't be rendered. It offers a button whose
                // click rebuilds the database through DeleteDb_Click.
                MethodInvoker mi2 = delegate
                                       {
                                           // The whole body is replaced, so none of the list's
                                           // elements or handlers remain. Only the repair button
                                           // is wired up afterwards.
                                           wb_HouseList.Document.Body.InnerHtml = "房源采集时发生错误请联系客服(QQ: 12345678). 您也可以点击<input type=\"button\" name=\"but_DeleteDB\" value=\"修复\" />重新采集.";
                                           var button = wb_HouseList.Document.GetElementById("but_DeleteDB");
                                           // If the lookup above returns null, this line throws
                                           // inside mi2, and the empty catch below swallows the
                                           // error.
                                           button.Click += DeleteDb_Click;
                                       };
                // Any failure while showing the fallback is ignored on purpose, since the first
                // error is already logged and there is nothing else to display.
                try
                {
                    // 绑定修复事件
                    this.wb_HouseList.Invoke(mi2);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        private void LoadHouseData()
        {
            // DataAccess returns the rows for the current type, filters and page held in
            // _searchArgs. A null result is treated the same as an empty page.
            List<RemindHouseInfo> table = DataAccess.GetHouseInfoList(_searchArgs);
            if (_currPageHouseDic == null)
            {
                // The dictionary is created lazily on the first load and the same instance is
                // reused afterwards.
                _currPageHouseDic = new Dictionary<int, RemindHouseInfo>();
            }

            // Clearing first means a house stays reachable by houseId only while it is on the
            // current page. Clicks that refer to a house outside the page find nothing and do
            // nothing.
            _currPageHouseDic.Clear();

            if (table != null)
            {
                foreach (RemindHouseInfo pageData in table)
                {
                    // The indexer is used instead of Add, so a duplicate HouseId in the result
                    // overwrites the earlier entry instead of throwing. Only the last one is
                    // rendered.
                    _currPageHouseDic[pageData.HouseId] = pageData;
                }
            }
        }
        #region 创建代码
        /// <summary>
        /// 创建 Html页面
        /// </summary>
        private void BuildHtml()
        {
            #region 创建 Html页面

            // Builds the complete body markup in one string. Element ids and name attributes
            // written here are the hooks BindEvent, the handlers and the notification methods use
            // later.
            StringBuilder sb = new StringBuilder();

            sb.Append("       <div id=\"container\" >");
            sb.Append("           <div id=\"content\">");
            sb.Append("               <!-- 找房条件 -->");
            sb.Append("               <!-- 更多筛选条件-->");
            sb.Append("               <div class=\"search-result2\" style=\"z-index: 99;\">");
            sb.Append("                   <div class=\"keywords352\" id=\"keywords\">");
            // The condmenu box holds the spider-type navigation from SpiderTypeArgs.ToHtml. Its
            // anchors must carry name HouseOfSpiderTypeArgs and an index attribute. SetUnreadCount
            // looks up span_SpiderTypeArgs_{n} spans and skips quietly when none exist.
            sb.Append("                       <div id=\"condmenu\">");
            // 导航
            sb.Append(_searchArgs.SpiderTypeArgs.ToHtml());
            sb.Append("                       </div>");
            sb.Append("                       <div class=\"asline\">");
            sb.Append("                       </div>");
            sb.Append("                       <div id=\"ls_form_apf_id_14\" class=\"keywordform\">");
            // The default text is placed inside a single-quoted JavaScript literal for
            // txtKeywordOnclick, which clears the box when it still holds that text. Mousedown
            // opens the shortcut list and blur hides it. The actual value is filled in afterwards
            // by SetInputKeyword.
            sb.Append("                           <input id=\"txt_Keyword\" type=\"text\" maxlength=\"30\" name=\"kw\" class=\"kw\" value=\"\"  style=\"height: 20px;\" onclick=\"txtKeywordOnclick('" + _defTxtKeywordValue + "')\" onblur=\"showControl('div_Keywords',false)\" onmousedown=\"showControl('div_Keywords',true)\" />");
            // Although its type is submit, there is no enclosing form. Searching happens only
            // through ButSearch_Click, bound in BindEvent, and through the script's
            // searchForShortcutofkeywords, which clicks this button.
            sb.Append("                           <input id=\"but_Search\" type=\"submit\" class=\"search\" value=\"搜索\" />");
            // While the pointer is over the shortcut list, the input's onblur is removed, so
            // clicking an entry does not hide the list before its click registers. Leaving the
            // list puts the hiding handler back.
            sb.Append("                           <div id=\"div_Keywords\" class=\"shortcutofkeywords\" onmouseover=\"document.getElementById('txt_Keyword').onblur=null\" onmouseout=\"document.getElementById('txt_Keyword').onblur=function(){ showControl('div_Keywords',false);}\" >");
            sb.Append("                               <div style=\"margin-left: 3px; margin-top: 5px;\">");
            sb.Append("                               </div>");
            // Empty placeholder that SetShortcutOfKeywords fills through the cached
            // _divShortcutOfKeywordsHE reference.
            sb.Append("                               <div id=\"div_ShortcutOfKeywords\">");
            sb.Append("                               </div>");
            sb.Append("                               <div style=\"margin-left: 3px; margin-top: 3px; margin-bottom: 20px;\">");
            sb.Append("                               </div>");
            sb.Append("                           </div>");
            sb.Append("                       </div>");
            sb.Append("                       <div id=\"newhuosecount\">");
            // The strong element's id is what SetNewHouseCount writes to and GetNewHouseCount
            // reads back. The number rendered here is only the starting value.
            sb.Append("                           有新房源<strong id=\"strong_NewHuoseCount\">" + _newHouseDataCount.ToString() + "</strong>条");
            sb.Append("                           (");
            // The radio values drive RefreshNewHouseType_Click. "1" turns on automatic reload
            // after ten new houses and "0" selects manual refresh. Which radio is checked mirrors
            // ExtracterConfig.IsAutRefForGetNewHouse.
            sb.Append("                           <input type=\"radio\" name=\"radio_RefreshNewHouseType\" id=\"radio_RefreshNewHouseType_1\" value=\"1\" " + (ExtracterConfig.IsAutRefForGetNewHouse ? "checked" : "") + " />10条后自动刷新 ");
            sb.Append("                           <input type=\"radio\" name=\"radio_RefreshNewHouseType\" id=\"radio_RefreshNewHouseType_0\" value=\"0\" " + (ExtracterConfig.IsAutRefForGetNewHouse ? "" : "checked") + "/>手动刷新");
            // The manual refresh link is visible only when auto refresh is off.
            // _newhuosecount_a(true) gives display:inline and false gives display:none.
            sb.Append("                           <a id=\"a_RefreshNewHouse\" style=\"" + _newhuosecount_a(!ExtracterConfig.IsAutRefForGetNewHouse) + "\" > 刷新列表</a>");
            sb.Append("                           )");
            sb.Append("                       </div>");
            sb.Append("                  </div>");
            sb.Append("               </div>");
            sb.Append("               <!-- 筛选条件-->    ");
            sb.Append("               <div class=\"fcklinks\">");
            sb.Append("                   <div style=\"height: 8px; *height: 10px;\">");
            sb.Append("                       <span></span>");
            sb.Append("                   </div>");
            sb.Append("                   <div class=\"condition_links2 condition_link2_def\" id=\"panel_apf_id_13\">");
            // Filter links and custom range inputs come from HouseArgs.ToHtml. BindEvent
            // recognises them only by the HouseOf...Args name values listed in its switch.
            sb.Append(_searchArgs.HouseArgs.ToHtml());
            sb.Append("                   </div>");
            sb.Append("                   <div class=\"condition_fake_352\">");
            sb.Append("                   </div>");
            sb.Append("               </div>");
            sb.Append("           </div>");
            sb.Append("           <!-- 客服 -->");
            sb.Append("           <div class=\"contactus\">");
            sb.Append("               如有<b>中介</b>、<b>信息不准确</b>的房源，或是您认为<b>需要改进</b>、<b>增加采集网站</b>，请您联系QQ：12345678");
            sb.Append("           </div>");
            sb.Append("           <!-- 分页显示 -->");
            sb.Append("           <div class=\"pager\">");
            // The pager is rendered twice, above and below the list, from the same PagerArgs.
            // BindEvent binds every anchor named Pager, so both copies work.
            sb.Append(_searchArgs.PagerArgs.ToHtml());
            sb.Append("           </div>");
            sb.Append("           <!-- 数据显示 -->");
            sb.Append("           <div style=\"clear:both;\" />");
            sb.Append("               <div id=\"data\" style=\"margin-top: 20px; margin-left: 10px;font-size: 12px;\">");
            // 数据列表
            foreach (RemindHouseInfo pageData in _currPageHouseDic.Values)
            {
                // Rows without a SpiderWebsite are left out entirely, because both item builders
                // read SpiderWebsite.WebsiteName.
                if (pageData.SpiderWebsite == null)
                {
                    continue;
                }

                sb.Append("   <hr />");

                // A simple row is a placeholder for a house whose details are still being fetched.
                // GetDetailedHouseInfoHandler later swaps it for the detailed markup in place.
                if (pageData.IsSimple)
                {
                    sb.Append(BuildSimpleDataItem(pageData));
                }
                else
                {

                    sb.Append(BuildDetailedDataItem(pageData));
                }
            }

            sb.Append("       <hr />");
            sb.Append("   </div>");
            sb.Append("</div>");
            sb.Append("           <!-- action -->");
            sb.Append("           <div style=\"float: left; margin-top: 25px;font-size: 12px;\">");
            sb.Append("               <span style=\"padding-left: 10px;\">");
            // The select-all checkbox and the two bulk buttons are found by id in BindEvent. The
            // bulk handlers then act on every input named cbox_DataItme that is checked.
            sb.Append("                   <input type=\"checkbox\" id=\"cbox_SelectAll\" />全选");
            sb.Append("               </span>");
            sb.Append("               <span style=\"padding-left: 10px;\">");
            sb.Append("                   <input type=\"button\" value=\"删除\" id=\"but_Delete\" />");
            sb.Append("               </span>");
            sb.Append("               <span style=\"padding-left: 10px;\">");
            sb.Append("                   <input type=\"button\" value=\"设为已读\" id=\"but_SetHasRead\" />");
            sb.Append("               </span>");
            sb.Append("           </div>");
            sb.Append("           <!-- 分页显示 -->  ");
            sb.Append("           <div class=\"pager\">");
            sb.Append(_searchArgs.PagerArgs.ToHtml());
            sb.Append("           </div>");
            sb.Append("       </div>");
            sb.Append("<div class=\"config\">");
            sb.Append("   <div class=\"configbut\">");
            // The configuration links have no href. Their name attribute alone maps them to
            // SpiderConfig_Click, BlackListConfig_Click and ExportData_Click in BindEvent.
            sb.Append("       <a name=\"SpiderConfig\">房源采集配置</a>");
            sb.Append("   </div>");
            sb.Append("   <div class=\"configbut\">");
            sb.Append("       <a name=\"BlackListConfig\">电话黑名单配置</a>");
            sb.Append("   </div>");
            sb.Append("   <div class=\"configbut\">");
            sb.Append("       <a name=\"ExportData\">导出房源</a>");
            sb.Append("   </div>");
            sb.Append("   <div id=\"div_SpiderStatusMsg\"  class=\"configmsg\">");
            sb.Append("   </div>");
            sb.Append("</div>");
            // Link named Monitor that opens MonitorForm. It is drawn in white on the white page
            // background, so it is hard to see.
            sb.Append("<a name=\"Monitor\" style=\"float: left;color:White\">m</a>");
            #endregion

            // Replacing the body drops every earlier element along with its .NET Click
            // subscriptions. That is why LoadData always runs BindEvent after this method.
            wb_HouseList.Document.Body.InnerHtml = sb.ToString();

            // These cached references stay valid only until the next BuildHtml. They are refreshed
            // on every build, and RefreshNewHouseType_Click and SetShortcutOfKeywords use them in
            // between.
            this._aRefreshNewHouseHE = wb_HouseList.Document.GetElementById("a_RefreshNewHouse");
            this._divShortcutOfKeywordsHE = wb_HouseList.Document.GetElementById("div_ShortcutOfKeywords");

            // 设置 经纪人搜索 值
            SetInputKeyword();
            // The status message and the shortcut list live inside the body that was just
            // replaced, so they have to be rewritten after every build.
            SetSpiderStatusMsg();
            SetShortcutOfKeywords();
        }

        /// <summary>
        /// Refresh link of the current page. It is reassigned in BuildHtml and restyled when the
        /// refresh mode changes.
        /// </summary>
        private HtmlElement _aRefreshNewHouseHE = null;

        /// <summary>
        /// Shortcut keyword container of the current page. It is reassigned in BuildHtml and filled
        /// by SetShortcutOfKeywords.
        /// </summary>
        private HtmlElement _divShortcutOfKeywordsHE = null;

        /// <summary>
        ///  构造简单房源
        /// </summary>
        private string BuildSimpleDataItem(RemindHouseInfo pageData)
        {
            // Recomputes pageData.KeywordEx from the current search keyword. Its TitleHTML is
            // inserted below as raw markup, while PageURL is HTML-encoded because it sits inside
            // attribute values.
            pageData.CreateKeywordEx(_searchArgs.HouseArgs.Keyword);

            StringBuilder sb = new StringBuilder();
            // The Table_DataItem_{HouseId} id is the handle every later row update uses.
            // moveoverItem and moveoutItem colour it, the click handlers and notification handlers
            // replace it, and BindEvent picks rows by it. For example, HouseId 42 gives
            // Table_DataItem_42 and span_item_oper_42.
            sb.Append("   <table id=\"Table_DataItem_" + pageData.HouseId + "\" title=\"点击链接查看房源\" onmouseover=\"moveoverItem(" + pageData.HouseId + ");\" onmouseout=\"moveoutItem(" + pageData.HouseId + ");\" cellspacing=\"0\" cellpadding=\"0\" url=\"" + System.Net.WebUtility.HtmlEncode(pageData.PageURL) + "\" style=\"width: 950px;font-size: 12px;\">");
            sb.Append("       <tr style=\"height: 10px;\">");
            sb.Append("           <td colspan=\"8\">");
            sb.Append("           </td>");
            sb.Append("       </tr>");
            sb.Append("       <tr valign=\"top\">");
            sb.Append("           <td style=\"width: 25px;\">");
            // Each checkbox carries its houseId as an attribute. The bulk delete and mark-read
            // handlers parse it with int.Parse after scanning inputs by the name cbox_DataItme.
            sb.Append("               <input type=\"checkbox\" id=\"cbox_" + pageData.HouseId + "\" houseId=\"" + pageData.HouseId + "\" name=\"cbox_DataItme\" />");
            sb.Append("           </td>");
            sb.Append("           <td style=\"width: 310px;\">");
            // span_IsRead_{id} is rewritten in place by Title_Click, so opening a house flips its
            // label without a reload.
            sb.Append("               [<span id=\"span_IsRead_" + pageData.HouseId + "\">" + (pageData.IsRead ? "<font color=\"red\">已读</font>" : "<font color=\"green\">未读</font>") + "</span>]");
            sb.Append("               &nbsp;");
            // The title span carries both the URL and the houseId. Title_Click, bound by the name
            // "Title", reads houseId to find the data in _currPageHouseDic.
            sb.Append("               <span name=\"Title\" href=\"" + System.Net.WebUtility.HtmlEncode(pageData.PageURL) + "\" houseId=\"" + pageData.HouseId + "\" class=\"title\">" + pageData.KeywordEx.TitleHTML + "</span>");
            sb.Append("           </td>");
            sb.Append("           <td style=\"width: 10px;\"></td>");
            sb.Append("           <td colspan=\"3\">");
            sb.Append("               <span style=\"font-size: 11px; color:Gray\">正在等待获取详细信息,请您稍等......</span>");
            sb.Append("           </td>");
            sb.Append("           <td style=\"width: 10px;\"></td>");
            sb.Append("           <td align=\"right\">");
            bool isNew = false;
            // FormatTime sets isNew only for times on the server's current day. Those times are
            // drawn in the orange accent colour.
            string time = FormatTime(pageData.PublishTime, out isNew);
            sb.Append(isNew ? "<font color=\"#eb6100;\">" + time + "</font>" : time);
            sb.Append("           </td>");
            sb.Append("       </tr>");
            sb.Append("       <tr>");
            sb.Append("           <td>");
            sb.Append("           </td>");
            sb.Append("           <td colspan=\"6\">");
            // 刷新房源
            if (pageData.NewType == NewTypeEnum.Refresh)
            {
                sb.Append("               [<font color=\"red\">刷新房源</font>]");

            }
            // The action span starts hidden and moveoverItem shows it while the pointer is over
            // the row. The "read" link is emitted only for unread houses, so read rows offer only
            // "delete".
            sb.Append("               <span style=\"margin-left:30px;display:none;\" id=\"span_item_oper_" + pageData.HouseId + "\" >"); ;
            if (pageData.IsRead == false)
            {
                //标记为已读
                sb.Append("                   <a name=\"SetHasReadItem\" houseId=" + pageData.HouseId + " style=\"margin-left:10px;white-space:nowrap;color:white;cursor:pointer;display:inline;background-color:green;\" >已读</a>");
            }
            sb.Append("                   <a name=\"DeleteItme\" houseId=" + pageData.HouseId + " style=\"margin-left:10px;white-space:nowrap;color:white;cursor:pointer;display:inline;background-color:green;\" >删除</a>");
            sb.Append("               </span>");
            sb.Append("           </td>");
            sb.Append("           <td align=\"right\">");
            // WebsiteName is inserted without encoding.
            sb.Append("               <span style=\"font-size: 10px; color:Gray\">" + pageData.SpiderWebsite.WebsiteName + "</span>");
            sb.Append("           </td>");
            sb.Append("       </tr>");
            sb.Append("       <tr style=\"height: 10px;\">");
            sb.Append("           <td colspan=\"8\">");
            sb.Append("           </td>");
            sb.Append("       </tr>");
            sb.Append("   </table>");

            return sb.ToString();
        }


        /// <summary>
        ///  构造详细房源
        /// </summary>
        private string BuildDetailedDataItem(RemindHouseInfo pageData)
        {
            // Same row layout and ids as BuildSimpleDataItem, so a placeholder row can be swapped
            // for this one without changing how it is found. The waiting text is replaced by house
            // info and address columns, and the contact and agent controls are added.
            pageData.CreateKeywordEx(_searchArgs.HouseArgs.Keyword);

            StringBuilder sb = new StringBuilder();
            sb.Append("   <table id=\"Table_DataItem_" + pageData.HouseId + "\" title=\"点击链接查看房源\" onmouseover=\"moveoverItem(" + pageData.HouseId + ");\" onmouseout=\"moveoutItem(" + pageData.HouseId + ");\" cellspacing=\"0\" cellpadding=\"0\" url=\"" + System.Net.WebUtility.HtmlEncode(pageData.PageURL) + "\" style=\"width: 950px;font-size: 12px;\">");
            sb.Append("       <tr style=\"height: 10px;\">");
            sb.Append("           <td colspan=\"8\">");
            sb.Append("           </td>");
            sb.Append("       </tr>");
            sb.Append("       <tr valign=\"top\">");
            sb.Append("           <td style=\"width: 25px;\">");
            sb.Append("               <input type=\"checkbox\" id=\"cbox_" + pageData.HouseId + "\" houseId=\"" + pageData.HouseId + "\" name=\"cbox_DataItme\" />");
            sb.Append("           </td>");
            sb.Append("           <td style=\"width: 310px;\">");
            sb.Append("               [<span id=\"span_IsRead_" + pageData.HouseId + "\">" + (pageData.IsRead ? "<font color=\"red\">已读</font>" : "<font color=\"green\">未读</font>") + "</span>]");
            sb.Append("               &nbsp;");
            sb.Append("               <span name=\"Title\" href=\"" + System.Net.WebUtility.HtmlEncode(pageData.PageURL) + "\" houseId=\"" + pageData.HouseId + "\" class=\"title\">" + pageData.KeywordEx.TitleHTML + "</span>");
            sb.Append("           </td>");
            sb.Append("           <td style=\"width: 10px;\"></td>");
            sb.Append("           <td style=\"width: 195px;\">");
            sb.Append("               " + pageData.KeywordEx.HouseInfoHTML);
            sb.Append("           </td>");
            sb.Append("           <td style=\"width: 5px;\"></td>");
            sb.Append("           <td style=\"width: 290px;\">");
            sb.Append("               " + pageData.KeywordEx.AddressHTML);
            sb.Append("           </td>");
            sb.Append("           <td style=\"width: 10px;\"></td>");
            sb.Append("           <td align=\"right\">");
            bool isNew = false;
            string time = FormatTime(pageData.PublishTime, out isNew);
            sb.Append(isNew ? "<font color=\"#eb6100;\">" + time + "</font>" : time);
            sb.Append("           </td>");
            sb.Append("       </tr>");
            sb.Append("       <tr>");
            sb.Append("           <td>");
            sb.Append("           </td>");
            sb.Append("           <td colspan=\"6\">");
            // 刷新房源
            if (pageData.NewType == NewTypeEnum.Refresh)
            {
                sb.Append("               [<font color=\"red\">刷新房源</font>]");
            }
            sb.Append("               &nbsp;&nbsp;");

            // ‘是否是经纪人’.... 有的网站可能存在该项
            sb.Append(BuildIsAgentHtml(pageData));

            // Same hidden per-row action span as the simple row. It must keep the
            // span_item_oper_{id} id that moveoverItem and moveoutItem toggle.
            sb.Append("               <span style=\"margin-left:30px;display:none;\" id=\"span_item_oper_" + pageData.HouseId + "\" >"); ;
            if (pageData.IsRead == false)
            {
                //标记为已读
                sb.Append("                   <a name=\"SetHasReadItem\" houseId=" + pageData.HouseId + " style=\"margin-left:10px;white-space:nowrap;color:white;cursor:pointer;display:inline;background-color:green;\" >已读</a>");
            }
            sb.Append("                   <a name=\"DeleteItme\" houseId=" + pageData.HouseId + " style=\"margin-left:10px;white-space:nowrap;color:white;cursor:pointer;display:inline;background-color:green;\" >删除</a>");
            sb.Append("               </span>");
            sb.Append("           </td>");
            sb.Append("           <td align=\"right\">");
            sb.Append("               <span style=\"font-size: 10px; color:Gray\">" + pageData.SpiderWebsite.WebsiteName + "</span>");
            sb.Append("           </td>");
            sb.Append("       </tr>");
            sb.Append("       <tr style=\"height: 10px;\">");
            sb.Append("           <td colspan=\"8\">");
            sb.Append("           </td>");
            sb.Append("       </tr>");
            sb.Append("   </table>");

            return sb.ToString();
        }

        /// <summary>
        /// 构造经纪人判断HTML
        /// </summary>
        string BuildIsAgentHtml(RemindHouseInfo pageData)
        {
            // Builds the contact area in four cases, depending on whether a text phone number and
            // a phone image URL exist. No number and no image gives an empty string. All the spans
            // it emits are named CheckAgent, so BindDataItemEvent routes every one to
            // CheckAgent_Click, which dispatches by id prefix.
            StringBuilder sb = new StringBuilder();
            // Values are HTML-encoded once up front. The raw ContacterTelNO is still used for the
            // emptiness test below, because encoding does not change whether it is empty.
            string telNO = System.Net.WebUtility.HtmlEncode(pageData.ContacterTelNO);
            string telNOImgUrl = System.Net.WebUtility.HtmlEncode(pageData.ContacterTelNOImgUrl);
            string contacter = System.Net.WebUtility.HtmlEncode(pageData.Contacter);
            // The outer branch asks whether a text phone number is known. The inner ones ask
            // whether an image of the number exists that could be shown or recognised.
            if (String.IsNullOrEmpty(pageData.ContacterTelNO))
            {
                //无返回值
                if (String.IsNullOrEmpty(pageData.ContacterTelNOImgUrl))
                {
                }
                else
                {
                    // Only an image is available. It is shown next to empty result, verify and
                    // blacklist spans plus a PaserImage_ span that starts recognition when
                    // clicked.
                    sb.AppendFormat(
                        "电话:<img src=\"{0}\" width=\"145\" height=\"18\" style=\"margin-top: 5px;\"/>",
                        telNOImgUrl);
                    sb.AppendFormat("&nbsp;&nbsp;&nbsp;联系人: {0}", contacter);
                    sb.AppendFormat("&nbsp;&nbsp;");
                    sb.AppendFormat("(");
                    // PaserResult_{id} has no content yet. PaserImage_Click and its callback write
                    // the recognition progress and result into it.
                    sb.AppendFormat("<span name=\"CheckAgent\" id=\"PaserResult_{0}\"></span>", pageData.HouseId);
                    sb.AppendFormat("&nbsp;");
                    // The paserresult attribute is empty because no number is known yet. The
                    // visible labels of the Isagent_ and AddBlackList_ spans appear only after
                    // recognition succeeds.
                    sb.AppendFormat(
                        "<span name=\"CheckAgent\" id=\"Isagent_{0}\" class=\"isagent\" houseId=\"{1}\" paserresult=\"{2}\"></span>",
                        pageData.HouseId, pageData.HouseId, string.Empty);
                    sb.AppendFormat("&nbsp;");
                    sb.AppendFormat(
                        "<span name=\"CheckAgent\" id=\"AddBlackList_{0}\" class=\"isagent\" houseId=\"{1}\" paserresult=\"{2}\"></span>",
                        pageData.HouseId, pageData.HouseId, string.Empty);
                    sb.AppendFormat("&nbsp;");
                    sb.AppendFormat(
                        "<span name=\"CheckAgent\" id=\"PaserImage_{0}\" class=\"isagent\" houseId=\"{1}\" paserresult=\"{2}\">查看是否中介</span>",
                        pageData.HouseId, pageData.HouseId, string.Empty);
                    sb.AppendFormat("&nbsp;");
                    sb.AppendFormat(")");
                }
            }
            else
            {
                if (string.IsNullOrEmpty(pageData.ContacterTelNOImgUrl))
                {
                    // Text number without an image. The number is shown large and red and repeated
                    // in the result span. There is no PaserImage_ span because nothing needs
                    // recognising.
                    sb.AppendFormat("电话:<font style=\"font-size: 20px;color:red;\">{0}</font>",
                                    telNO);
                    sb.AppendFormat("&nbsp;&nbsp;&nbsp;联系人: {0}", contacter);
                    sb.AppendFormat("&nbsp;&nbsp;");
                    sb.AppendFormat("(");
                    sb.AppendFormat("<span name=\"CheckAgent\" id=\"PaserResult_{0}\">{1}</span>", pageData.HouseId,
                                    telNO);
                    sb.AppendFormat("&nbsp;");
                    sb.AppendFormat(
                        "<span name=\"CheckAgent\" id=\"Isagent_{0}\" class=\"isagent\" houseId=\"{1}\" paserresult=\"{2}\">去百度验证</span>",
                        pageData.HouseId, pageData.HouseId, telNO);
                    sb.AppendFormat("&nbsp;");
                    sb.AppendFormat(
                        "<span name=\"CheckAgent\" id=\"AddBlackList_{0}\" class=\"isagent\" houseId=\"{1}\" paserresult=\"{2}\">加入黑名单</span>",
                        pageData.HouseId, pageData.HouseId, telNO);
                    sb.AppendFormat(")");
                }
                else
                {
                    // Both a number and an image exist. The image is shown with the known number,
                    // the verify and blacklist actions, and a PaserImage_ span labelled for
                    // repeating recognition.
                    sb.AppendFormat(
                        "电话:<img src=\"{0}\" width=\"145\" height=\"18\" style=\"margin-top: 5px;\"/>",
                        telNOImgUrl);
                    sb.AppendFormat("&nbsp;&nbsp;&nbsp;联系人: {0}", contacter);
                    sb.AppendFormat("&nbsp;&nbsp;");
                    sb.AppendFormat("(");
                    sb.AppendFormat("<span name=\"CheckAgent\" id=\"PaserResult_{0}\">{1}</span>", pageData.HouseId,
                                    telNO);
                    sb.AppendFormat("&nbsp;");
                    sb.AppendFormat(
                        "<span name=\"CheckAgent\" id=\"Isagent_{0}\" class=\"isagent\" houseid=\"{1}\" paserresult=\"{2}\">去百度验证</span>",
                        pageData.HouseId, pageData.HouseId, telNO);
                    sb.AppendFormat("&nbsp;");
                    sb.AppendFormat(
                        "<span name=\"CheckAgent\" id=\"AddBlackList_{0}\" class=\"isagent\" houseid=\"{1}\" paserresult=\"{2}\">加入黑名单</span>",
                        pageData.HouseId, pageData.HouseId, telNO);
                    sb.AppendFormat("&nbsp;");
                    sb.AppendFormat(
                        "<span name=\"CheckAgent\" id=\"PaserImage_{0}\" class=\"isagent\" houseId=\"{1}\" paserresult=\"{2}\">重新识别</span>",
                        pageData.HouseId, pageData.HouseId, telNO);
                    sb.AppendFormat(")");
                }
            }

            return sb.ToString();
        }
        #endregion


        /// <summary>
        ///  事件绑定
        /// </summary>
        private void BindEvent()
        {
            // 绑定所有 A Name 事件
            foreach (object obj in this.wb_HouseList.Document.GetElementsByTagName("a"))
            {
                // Every anchor in the document is routed by its name attribute. Names not listed
                // get no handler. Row anchors such as DeleteItme fall through here and are bound
                // per row in BindDataItemEvent.
                HtmlElement element = (HtmlElement)obj;
                string name = element.GetAttribute("name");
                switch (name)
                {
                    case "HouseOfSpiderTypeArgs":
                        element.Click += HouseOfSpiderTypeArgs_Click;
                        break;
                    case "HouseOfSellPriceArgs":
                    case "HouseOfRentPriceArgs":
                    case "HouseOfAreaArgs":
                    case "HouseOfTypeArgs":
                    case "HouseOfStatusArgs":
                    case "HouseOfSubTypeArgs":
                    case "HouseOfWymcArgs":
                    case "HouseOfCommonArgs":
                    case "HouseOfFloorArgs":
                    case "HouseOfWebsiteArgs":
                        // All filter groups share one handler, which tells them apart by reading
                        // the same name attribute again.
                        element.Click += HouseArgs_Click;
                        break;
                    case "Pager":
                        element.Click += Pager_Click;
                        break;
                    case "SpiderConfig":
                        element.Click += SpiderConfig_Click;
                        break;
                    case "BlackListConfig":
                        element.Click += BlackListConfig_Click;
                        break;
                    case "ExportData":
                        element.Click += ExportData_Click;
                        break;
                    case "Monitor":
                        element.Click += Monitor_Click;
                        break;
                }
            }

            foreach (object obj in this.wb_HouseList.Document.GetElementsByTagName("input"))
            {
                HtmlElement element = (HtmlElement)obj;
                // Only button inputs are considered, and of those only the range filters whose
                // start and end boxes can be typed into. HouseArgsOfCustom_Click reads both boxes.
                if (CrawlHelper.EqualsString(element.GetAttribute("type"), "button"))
                {
                    string name = element.GetAttribute("name");
                    switch (name)
                    {
                        case "HouseOfSellPriceArgs":
                        case "HouseOfRentPriceArgs":
                        case "HouseOfAreaArgs":
                        case "HouseOfFloorArgs":
                            {
                                element.Click += HouseArgsOfCustom_Click;
                                break;
                            }
                    }
                }
            }

            // 搜索
            HtmlElement butSearch = this.wb_HouseList.Document.GetElementById("but_Search");
            // These lookups assume BuildHtml produced the elements. A missing one throws here,
            // inside LoadData's delegate, which ends in the error page.
            butSearch.Click += ButSearch_Click;
            // 刷新列表

            this._aRefreshNewHouseHE.Click += RefreshNewHouse_Click;

            HtmlElement radioRefreshNewHouseType_0 =
                this.wb_HouseList.Document.GetElementById("radio_RefreshNewHouseType_0");
            // Both radios share one handler, which reads the clicked radio's value attribute to
            // tell them apart.
            radioRefreshNewHouseType_0.Click += RefreshNewHouseType_Click;
            HtmlElement radioRefreshNewHouseType_1 =
                this.wb_HouseList.Document.GetElementById("radio_RefreshNewHouseType_1");
            radioRefreshNewHouseType_1.Click += RefreshNewHouseType_Click;

            HtmlElement cbCheckboxSelectAllHe = this.wb_HouseList.Document.GetElementById("cbox_SelectAll");
            // Select-all only changes the checkboxes in the DOM. Nothing is stored until one of
            // the bulk buttons is clicked.
            cbCheckboxSelectAllHe.Click += CheckboxSelectAll_Click;
            HtmlElement butDeleteHe = this.wb_HouseList.Document.GetElementById("but_Delete");
            butDeleteHe.Click += ButDelete_Click;
            HtmlElement butSetHasReadHe = this.wb_HouseList.Document.GetElementById("but_SetHasRead");
            butSetHasReadHe.Click += ButSetHasRead_Click;

            // Listing rows are bound one table at a time through BindDataItemEvent, the same
            // routine used after a single row is replaced in GetDetailedHouseInfoHandler.
            HtmlElementCollection paserImageByTable = this.wb_HouseList.Document.GetElementsByTagName("table");
            // table_dataitem_
            foreach (HtmlElement table in paserImageByTable)
            {
                // Only tables whose id passes this check are treated as listing rows. Layout
                // tables written by the notice replacements have no id.
                if (CrawlHelper.ContainsString(table.Id, "table_dataitem"))
                {
                    this.BindDataItemEvent(table);
                }
            }
        }

        /// <summary>
        ///  对通过table 加载的对项控件进行事件绑定
        /// </summary>
        private void BindDataItemEvent(HtmlElement htmlElement)
        {
            // 绑定所有 A Name 事件
            foreach (object obj in htmlElement.GetElementsByTagName("a"))
            {
                // Searches only inside the given row table. GetDetailedHouseInfoHandler can
                // therefore bind a freshly replaced row without adding a second handler to the
                // other rows.
                HtmlElement element = (HtmlElement)obj;
                string name = element.GetAttribute("name");
                switch (name)
                {
                    case "DeleteItme":
                        element.Click += DeleteItme_Click;
                        break;
                    case "SetHasReadItem"://标记为已读
                        element.Click += SetHasReadItem_Click;
                        break;
                }
            }

            // 绑定所有 span 事件
            foreach (object obj in htmlElement.GetElementsByTagName("span"))
            {
                HtmlElement element = (HtmlElement)obj;
                string name = element.GetAttribute("name");
                switch (name)
                {
                    // Every contact-area span shares the name CheckAgent. CheckAgent_Click then
                    // chooses the action from the span's id prefix.
                    case "CheckAgent":
                        element.Click += CheckAgent_Click;
                        break;
                    case "Title":
                        element.Click += Title_Click;
                        break;
                }
            }
        }

        /// <summary>
        ///  房源来源类型 选择 点击事件
        /// </summary>
        private void HouseOfSpiderTypeArgs_Click(object sender, HtmlElementEventArgs e)
        {
            try
            {
                HtmlElement element = sender as HtmlElement;
                // The index attribute comes from the navigation markup. If it is missing or not
                // numeric, int.Parse throws, the error is logged and the page is left as it was.
                int index = int.Parse(element.GetAttribute("index"));

                // Changing the spider type goes through ReSetSpiderType on _searchArgs rather than
                // a single property, and the list is then rebuilt with the new arguments.
                _searchArgs.ReSetSpiderType(SpiderTypeArgs.GetSpiderType(index));

                LoadData();
            }
            catch (Exception ex)
            {
                RemindLogManager.Error(this.ToString() + " HouseOfSpiderTypeArgs_Click error ", ex);
            }
        }



        /// <summary>
        /// 房源参数变更事件
        /// </summary>
        private void HouseArgs_Click(object sender, HtmlElementEventArgs e)
        {
            try
            {
                HtmlElement element = sender as HtmlElement;
                int index = int.Parse(element.GetAttribute("index"));
                string name = element.GetAttribute("name");

                // The anchor's name tells SetIndex which filter group to update, and index selects
                // the option in that group.
                _searchArgs.HouseArgs.SetIndex(name, index);

                LoadData();
            }
            catch (Exception ex)
            {
                RemindLogManager.Error(this.ToString() + " HouseArgs_Click error ", ex);
            }
        }

        /// <summary>
        /// 自定义范围参数查询
        /// </summary>
        private void HouseArgsOfCustom_Click(object sender, HtmlElementEventArgs e)
        {
            try
            {
                HtmlElement element = sender as HtmlElement;
                string name = element.GetAttribute("name");

                // The ids of the start and end text boxes come from the filter name through
                // HouseArgs' helpers, so they must match what HouseArgs.ToHtml renders.
                string sVal = wb_HouseList.Document.GetElementById(HouseArgs.GetCustomSInputId(name)).GetAttribute("value");
                string eVal = wb_HouseList.Document.GetElementById(HouseArgs.GetCustomEInputId(name)).GetAttribute("value");

                int s = 0;
                int e1 = 0;
                // A box that fails to parse leaves its bound at 0. For example, "abc" and "200"
                // send SetCustomValue(name, 0, 200).
                int.TryParse(sVal, out s);
                int.TryParse(eVal, out e1);

                _searchArgs.HouseArgs.SetCustomValue(name, s, e1);

                LoadData();
            }
            catch (Exception ex)
            {
                RemindLogManager.Error(this.ToString() + " HouseArgs_Click error ", ex);
            }
        }

        /// <summary>
        /// 翻页
        /// </summary>
        private void Pager_Click(object sender, HtmlElementEventArgs e)
        {

            try
            {
                HtmlElement element = sender as HtmlElement;
                // The target page number is read from the clicked pager anchor's pageindex
                // attribute, then stored in PagerArgs before the page is rebuilt.
                int pageIndex = int.Parse(element.GetAttribute("pageindex"));

                LoadData();
                _searchArgs.PagerArgs.PageIndex = pageIndex;
                LoadData();
            }
            catch (Exception ex)
            {
                RemindLogManager.Error(this.ToString() + " Pager_Click error ", ex);
            }
        }


        /// <summary>
        /// 显示详细房源信息
        /// </summary>
        private void Title_Click(object sender, HtmlElementEventArgs e)
        {
            try
            {
                // 显示房源详细信息
                HtmlElement element = sender as HtmlElement;
                string url = element.GetAttribute("href");

                // Only houses on the current page are in _currPageHouseDic. A stale or unknown
                // houseId does nothing.
                int houseId = int.Parse(element.GetAttribute("houseId"));

                RemindHouseInfo pageData = null;
                if (_currPageHouseDic.TryGetValue(houseId, out pageData))
                {
                    #region
                    HtmlElement htmlEle = wb_HouseList.Document.GetElementById("span_IsRead_" + houseId);
                    // The label changes in the DOM right away instead of through a reload, so the
                    // list keeps its state while the detail view opens.
                    htmlEle.InnerHtml = "<font color=\"red\">已读</font>";

                    SetHasRead(pageData.HouseId);
                    // The view type comes from the listing's spider type: Rent opens as
                    // EstateForRent, and every other type as EstateForSale.
                    HouseViewForm.Show(pageData.ListpagerKey.WebsiteKey,
                        pageData.ListpagerKey.SpiderType == SpiderType.Rent ? WebSiteType.EstateForRent : WebSiteType.EstateForSale,
                        pageData.PageURL,
                        string.Empty,
                        pageData.Title,
                        0);
                    #endregion
                }
            }
            catch (Exception ex)
            {
                RemindLogManager.Error(this.ToString() + " Title_Click error ", ex);
            }
        }

        /// <summary>
        /// 检查是不是经纪人
        /// </summary>
        private void CheckAgent_Click(object sender, HtmlElementEventArgs e)
        {
            try
            {
                HtmlElement element = sender as HtmlElement;

                // Dispatch by id prefix, checked in order. PaserResult_ spans are also named
                // CheckAgent but match no prefix, so clicking them does nothing.
                if (!string.IsNullOrEmpty(element.Id) && element.Id.IndexOf("PaserImage_") == 0)
                {
                    this.PaserImage_Click(sender, e);
                }
                else if (!string.IsNullOrEmpty(element.Id) && element.Id.IndexOf("Isagent_") == 0)
                {
                    this.IsAgent_Click(sender, e);
                }
                else if (!string.IsNullOrEmpty(element.Id) && element.Id.IndexOf("AddBlackList_") == 0)
                {
                    this.AddBlackList_Click(sender, e);
                }
            }
            catch (Exception ex)
            {
                RemindLogManager.Error(this.ToString() + " CheckAgent_Click error ", ex);
            }
        }

        /// <summary>
        /// 识别图片
        /// </summary>
        private void PaserImage_Click(object sender, HtmlElementEventArgs e)
        {
            try
            {
                HtmlElement clickHE = sender as HtmlElement;
                // The houseId attribute is looked up in _currPageHouseDic. Houses not on the
                // current page are ignored.
                int houseId = int.Parse(clickHE.GetAttribute("houseId"));

                RemindHouseInfo pageData = null;
                if (_currPageHouseDic.TryGetValue(houseId, out pageData))
                {

                    HtmlElement paserResultHE = clickHE.Document.GetElementById(
                        "PaserResult_" + pageData.HouseId);
                    // The result span shows a waiting message, and the other three action labels
                    // are emptied so they can't be clicked again while recognition runs.
                    paserResultHE.InnerText = "正在识别电话,请稍等......";

                    HtmlElement paserImageHE = clickHE.Document.GetElementById("PaserImage_" + pageData.HouseId);
                    paserImageHE.InnerText = "";

                    HtmlElement isagentHE = clickHE.Document.GetElementById("Isagent_" + pageData.HouseId);
                    isagentHE.InnerText = "";

                    HtmlElement addBlackListHE = clickHE.Document.GetElementById("AddBlackList_" + pageData.HouseId);
                    addBlackListHE.InnerText = "";

                    // Action 
                    Action<RemindHouseInfo> act = delegate(RemindHouseInfo outPageData)
                    {
                        // The callback runs once recognition finishes. By then the row may have
                        // been replaced by a reload or deleted, so it returns early when the table
                        // is gone.
                        HtmlElement ddd =
                            clickHE.Document.GetElementById("Table_DataItem_" +
                                                            outPageData.HouseId);
                        if (ddd == null)
                        {
                            return;
                        }

                        // An empty ContacterTelNO on the returned data means recognition produced
                        // no number.
                        if (string.IsNullOrEmpty(outPageData.ContacterTelNO))//识别失败
                        {
                            HtmlElement paserResultHE2 =
                      clickHE.Document.GetElementById(
                          "PaserResult_" + outPageData.HouseId);
                            paserResultHE2.InnerText = "误别失败 ";

                            HtmlElement paserImageHE2 = clickHE.Document.GetElementById(
                                "PaserImage_" + outPageData.HouseId);
                            paserImageHE.InnerText = " 重新识别";

                            HtmlElement isagentHE2 =
                                clickHE.Document.GetElementById("Isagent_" + outPageData.HouseId);
                            isagentHE2.InnerText = "";

                            HtmlElement addBlackListHE2 =
                                clickHE.Document.GetElementById("AddBlackList_" + outPageData.HouseId);
                            addBlackListHE2.InnerText = "";

                        }
                        else//识别 成功
                        {
                            // When the recognised number is on the blacklist, the house is deleted
                            // from the database and its row is replaced by a notice instead of
                            // showing the number.
                            if (BlackList.Exists(outPageData))
                            {
                                // 将房源从数据库中删除
                                // ReSharper disable AssignNullToNotNullAttribute
                                DataAccess.DeletePageInfoByHouseId(pageData);
                                // ReSharper restore AssignNullToNotNullAttribute
                                // 显示方式
                                ddd.OuterHtml =
                                    "<table><tr><td><br /><span style=\"font-size: 12px;\"><b>该房源联系电话在黑名单列表中，已删除</b></span><br /><br /></td></tr></table>";
                            }
                            else
                            {

                                HtmlElement paserResultHE2 =
                          clickHE.Document.GetElementById(
                              "PaserResult_" + outPageData.HouseId);
                                // On success the result span shows the number, the verify and
                                // blacklist actions get their labels back, and the number is
                                // written to the database.
                                paserResultHE2.InnerText = outPageData.ContacterTelNO + " ";


                                HtmlElement addBlackListHE2 =
                                clickHE.Document.GetElementById(
                                    "AddBlackList_" +
                                    outPageData.HouseId);
                                addBlackListHE2.InnerText = "加入黑名单";


                                HtmlElement paserImageHE2 = clickHE.Document.GetElementById(
                                    "PaserImage_" + outPageData.HouseId);
                                paserImageHE.InnerText = "重新识别";


                                HtmlElement isagentHE2 =
                                    clickHE.Document.GetElementById("Isagent_" + outPageData.HouseId);
                                isagentHE2.InnerText = "去百度验证";

                                //更新数据库操作联系电话
                                // ReSharper disable AssignNullToNotNullAttribute
                                DataAccess.UpdateContacterTelNOByHouseId(outPageData.HouseId, outPageData.ContacterTelNO);
                                // ReSharper restore AssignNullToNotNullAttribute
                            }
                        }
                    };
                    // The job combines a value from ParseImageToPhone.GetCds for the listing's
                    // website key, the house data and the callback above.
                    // ParseImageToPhoneManager.Add takes it, and the callback runs when the job
                    // finishes.
                    ParseImageToPhone paseimg = new ParseImageToPhone(ParseImageToPhone.GetCds(pageData.ListpagerKey.WebsiteKey),
                        pageData, act);
                    ParseImageToPhoneManager.Add(paseimg);
                }
            }
            catch (Exception ex)
            {
                RemindLogManager.Error(this.ToString() + " IsAgent_Click error ", ex);
            }
        }

        /// <summary>
        ///  添加黑名单
        /// </summary>
        private void AddBlackList_Click(object sender, HtmlElementEventArgs e)
        {
            try
            {
                HtmlElement element = sender as HtmlElement;
                // The row's houseId attribute selects the house. Only houses on the current page
                // can be blacklisted from here.
                int houseId = int.Parse(element.GetAttribute("houseId"));

                RemindHouseInfo pageData = null;
                if (_currPageHouseDic.TryGetValue(houseId, out pageData))
                {
                    // ReSharper disable AssignNullToNotNullAttribute
                    DataAccess.DeletePageInfoByHouseId(pageData);
                    // ReSharper restore AssignNullToNotNullAttribute
                    BlackList.Add(pageData.ContacterTelNO);

                    // Reuses the blacklist notification handler to swap the row for the notice, so
                    // both paths show the same message.
                    this.GetDetailedInBlackListHandler(pageData);
                }
            }
            catch (Exception ex)
            {
                RemindLogManager.Error(this.ToString() + " AddBlackList_Click error ", ex);
            }
        }

        /// <summary>
        /// 删除单项
        /// </summary>
        private void DeleteItme_Click(object sender, HtmlElementEventArgs e)
        {
            try
            {
                HtmlElement element = sender as HtmlElement;
                int houseId = int.Parse(element.GetAttribute("houseId"));

                RemindHouseInfo pageData = null;
                if (_currPageHouseDic.TryGetValue(houseId, out pageData))
                {
                    // Nothing is deleted unless the user confirms in the OK/Cancel box.
                    if (DialogResult.OK == MessageBox.Show("您确认要删除房源 [" + pageData.Title + "] ?", "确认删除", MessageBoxButtons.OKCancel))
                    {
                        // Delete removes the house from the crawl queue and the database and
                        // adjusts the unread count. The row is then replaced by a notice without a
                        // full reload, and its dictionary entry stays until the next LoadData.
                        Delete(houseId);
                        HtmlElement ddd =
                            element.Document.GetElementById("Table_DataItem_" + pageData.HouseId);
                        if (ddd != null)
                        {
                            ddd.OuterHtml =
                                "<table><tr><td><br /><span style=\"font-size: 12px;\"><b>该房源被删除</b></span><br /><br /></td></tr></table>";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                RemindLogManager.Error(this.ToString() + " AddBlackList_Click error ", ex);
            }
        }

        /// <summary>
        /// 标记为已读
        /// </summary>
        private void SetHasReadItem_Click(object sender, HtmlElementEventArgs e)
        {
            try
            {
                HtmlElement element = sender as HtmlElement;
                // SetHasRead does nothing for ids that are not on the current page, but the row
                // below is replaced in any case.
                int houseId = int.Parse(element.GetAttribute("houseId"));
                //标记为已读
                SetHasRead(houseId);
                HtmlElement ddd =
                    element.Document.GetElementById("Table_DataItem_" + houseId);
                if (ddd != null)
                {
                    // The entire row becomes a notice, so the house drops out of view until the
                    // next reload shows it again as read.
                    ddd.OuterHtml =
                        "<table><tr><td><br /><span style=\"font-size: 12px;\"><b>该房源被设为已读</b></span><br /><br /></td></tr></table>";
                }
            }
            catch (Exception ex)
            {
                RemindLogManager.Error(this.ToString() + " AddBlackList_Click error ", ex);
            }
        }

        /// <summary>
        /// 显示经纪人窗体
        /// </summary>
        private void IsAgent_Click(object sender, HtmlElementEventArgs e)
        {
            try
            {
                HtmlElement element = sender as HtmlElement;
                int houseId = int.Parse(element.GetAttribute("houseId"));
                RemindHouseInfo pageData = null;
                if (_currPageHouseDic.TryGetValue(houseId, out pageData))
                {
                    // A closed modeless form can't be shown again, so the previous window is
                    // closed and a new one is created, which keeps at most one agent window open.
                    _showIsagentFrom.Close();
                    _showIsagentFrom = new ShowIsagentFrom();
                    _showIsagentFrom.Icon = this.Icon;
                    // The data overload of Show is called first, then the plain Show() makes the
                    // window visible.
                    _showIsagentFrom.Show(pageData);
                    _showIsagentFrom.Show();
                }
            }
            catch (Exception ex)
            {
                RemindLogManager.Error(this.ToString() + " IsAgent_Click error ", ex);
            }
        }

        #region 底部按钮事件处理
        /// <summary>
        /// 显示监控窗体
        /// </summary>
        private void Monitor_Click(object sender, HtmlElementEventArgs e)
        {
            try
            {
                // Same close-and-recreate pattern as the agent window, so clicking again replaces
                // the open monitor window.
                _monitorForm.Close();
                _monitorForm = new MonitorForm();
                _monitorForm.Icon = this.Icon;
                _monitorForm.Show();
            }
            catch (Exception ex)
            {
                RemindLogManager.Error(this.ToString() + " Monitor_Click error ", ex);
            }
        }

        /// <summary>
        ///  搜索
        /// </summary>
        private void ButSearch_Click(object sender, HtmlElementEventArgs e)
        {
            try
            {
                var txtKeyword = wb_HouseList.Document.GetElementById("txt_Keyword");
                string value = txtKeyword.GetAttribute("value");
                // The placeholder text in the box means no keyword, so it is turned into an empty
                // search term.
                if (value == _defTxtKeywordValue)
                {
                    value = String.Empty;
                }
                _searchArgs.HouseArgs.Keyword = value;
                // Re-applies the current spider type through ReSetSpiderType, the same call used
                // when switching types, before the list is reloaded with the new keyword.
                _searchArgs.ReSetSpiderType(_searchArgs.SpiderTypeArgs.SpiderType);

                LoadData();
            }
            catch (Exception ex)
            {
                RemindLogManager.Error(this.ToString() + " ButSearch_Click error ", ex);
            }
        }

        /// <summary>
        ///  刷新列表
        /// </summary>
        private void RefreshNewHouse_Click(object sender, HtmlElementEventArgs e)
        {
            try
            {
                // The counter is cleared and displayed before reloading. LoadData then clears it
                // again after it rebuilds.
                _newHouseDataCount = 0;
                SetNewHouseCount();
                _searchArgs.ReSetSpiderType(_searchArgs.SpiderTypeArgs.SpiderType);
                LoadData();
            }
            catch (Exception ex)
            {
                RemindLogManager.Error(this.ToString() + " RefreshNewHouse_Click error ", ex);
            }
        }

        /// <summary>
        ///  是否开启自动 刷新列表
        /// </summary>
        private void RefreshNewHouseType_Click(object sender, HtmlElementEventArgs e)
        {
            try
            {
                HtmlElement element = sender as HtmlElement;
                // The radio's value is "1" for automatic and "0" for manual refresh. Any other
                // numeric value counts as manual.
                int value = int.Parse(element.GetAttribute("value"));
                bool isaut = value == 1 ? true : false;
                // The link is shown only in manual mode. The setting is saved in ExtracterConfig,
                // which GetNewHouseDataHandler reads on every new house.
                _aRefreshNewHouseHE.Style = _newhuosecount_a(!isaut);
                ExtracterConfig.IsAutRefForGetNewHouse = isaut;
            }
            catch (Exception ex)
            {
                RemindLogManager.Error(this.ToString() + " RefreshNewHouse_Click error ", ex);
            }
        }

        /// <summary>
        ///  爬虫配置
        /// </summary>
        public void SpiderConfig_Click(object sender, HtmlElementEventArgs e)
        {
            try
            {
                // The dialog is modal and disposed by using. Only OK refreshes the status text and
                // shortcut list and restarts the spider so the new settings take effect.
                using (PersonalHouseRemindCfgForm frm = new PersonalHouseRemindCfgForm())
                {
                    frm.Icon = this.Icon;
                    if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // 重新设置状态信息
                        SetSpiderStatusMsg();
                        SetShortcutOfKeywords();

                        // 重启请求器
                        SpiderManager.Instance.ReStart();
                    }
                }
            }
            catch (Exception ex)
            {
                RemindLogManager.Error(this.ToString() + " SpiderConfig_Click error ", ex);
            }
        }

        /// <summary>
        ///  黑名单配置
        /// </summary>
        private void BlackListConfig_Click(object sender, HtmlElementEventArgs e)
        {
            try
            {
                // The blacklist dialog is shown modally, and nothing on this page changes
                // afterwards, whatever the result.
                using (BlackListForm frm = new BlackListForm())
                {
                    frm.Icon = this.Icon;
                    if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {

                    }
                }
            }
            catch (Exception ex)
            {
                RemindLogManager.Error(this.ToString() + " BlackListConfig_Click error ", ex);
            }
        }

        /// <summary>
        ///  全选
        /// </summary>
        private void CheckboxSelectAll_Click(object sender, HtmlElementEventArgs e)
        {
            try
            {
                HtmlElement thisElement = sender as HtmlElement;
                var inputs = this.wb_HouseList.Document.GetElementsByTagName("input");
                foreach (HtmlElement input in inputs)
                {
                    if (CrawlHelper.EqualsString(input.GetAttribute("name"), "cbox_DataItme"))
                    {
                        // The state of the select-all box is read each time and copied to every
                        // row checkbox. An empty "checked" value clears a box.
                        if (thisElement.GetAttribute("checked").ToLower() == "true")
                        {
                            input.SetAttribute("checked", "true");
                        }
                        else
                        {
                            input.SetAttribute("checked", String.Empty);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                RemindLogManager.Error(this.ToString() + " CheckboxSelectAll_Click error ", ex);
            }
        }

        /// <summary>
        ///  删除
        /// </summary>
        private void ButDelete_Click(object sender, HtmlElementEventArgs e)
        {
            try
            {
                // Collects the houseIds of every checked row, asks for confirmation with the
                // count, deletes them one by one and then rebuilds the page once.
                List<int> selectHouseId = new List<int>();
                var inputs = this.wb_HouseList.Document.GetElementsByTagName("input");
                foreach (HtmlElement input in inputs)
                {
                    if (CrawlHelper.EqualsString(input.GetAttribute("name"), "cbox_DataItme"))
                    {
                        if (input.GetAttribute("checked").ToLower() == "true")
                        {
                            int houseId = int.Parse(input.GetAttribute("houseId"));
                            selectHouseId.Add(houseId);
                        }
                    }
                }
                if (selectHouseId.Count > 0)
                {
                    // The count in the prompt is the number of checked rows. For example, 3
                    // checked rows give one prompt and then three Delete calls.
                    if (DialogResult.OK == MessageBox.Show("您确认删除选中的 " + selectHouseId.Count + " 条房源?", "确认删除", MessageBoxButtons.OKCancel))
                    {
                        foreach (int houseId in selectHouseId)
                        {
                            Delete(houseId);
                        }

                        LoadData();
                    }
                }
            }
            catch (Exception ex)
            {
                RemindLogManager.Error(this.ToString() + " ButDelete_Click error ", ex);
            }
        }

        /// <summary>
        ///  设置为已读
        /// </summary>
        private void ButSetHasRead_Click(object sender, HtmlElementEventArgs e)
        {
            try
            {
                // Same collect-then-confirm flow as the bulk delete, but each house is marked
                // read. A single LoadData at the end shows the new labels.
                List<int> selectHouseId = new List<int>();
                var inputs = this.wb_HouseList.Document.GetElementsByTagName("input");
                foreach (HtmlElement input in inputs)
                {
                    if (CrawlHelper.EqualsString(input.GetAttribute("name"), "cbox_DataItme"))
                    {
                        if (input.GetAttribute("checked").ToLower() == "true")
                        {
                            int houseId = int.Parse(input.GetAttribute("houseId"));
                            selectHouseId.Add(houseId);
                        }
                    }
                }
                if (selectHouseId.Count > 0)
                {
                    if (DialogResult.OK == MessageBox.Show("您确认将选中的 " + selectHouseId.Count + " 条房源设置为已读?", "确认设置为已读房源", MessageBoxButtons.OKCancel))
                    {
                        foreach (int houseId in selectHouseId)
                        {
                            SetHasRead(houseId);
                        }

                        LoadData();
                    }
                }
            }
            catch (Exception ex)
            {
                RemindLogManager.Error(this.ToString() + " ButSetHasRead_Click error ", ex);
            }
        }

        /// <summary>
        ///  导出房源
        /// </summary>
        private void ExportData_Click(object sender, HtmlElementEventArgs e)
        {
            try
            {
                // The export window is recreated on each click, and Init runs on the new instance
                // before it is shown.
                _exportExcelForm.Close();
                _exportExcelForm = new ExportExcelForm();
                _exportExcelForm.Icon = this.Icon;
                _exportExcelForm.Init();
                _exportExcelForm.Show();
            }
            catch (Exception ex)
            {
                RemindLogManager.Error(this.ToString() + " ExportData_Click error ", ex);
            }
        }

        /// <summary>
        ///  清除数据库
        /// </summary>
        private void DeleteDb_Click(object sender, HtmlElementEventArgs e)
        {
            try
            {
                // Used by the repair button on the error page. The database is recreated, the
                // unread counters are reset and the list is rendered again from scratch.
                DataAccess.ReCreateDB();
                UnreadHouse.ReInit();
                LoadData();
            }
            catch (Exception ex)
            {
                RemindLogManager.Error(this.ToString() + " ExportData_Click error ", ex);
            }
        }

        /// <summary>
        /// Returns the inline style for the refresh link. show=true gives display:inline and false
        /// gives display:none. Both styles are otherwise identical.
        /// </summary>
        private string _newhuosecount_a(bool show)
        {
            const string hide = "margin-top:10px;white-space:nowrap;color:#0041D9;cursor:pointer;display:none";
            const string void_ = "margin-top:10px;white-space:nowrap;color:#0041D9;cursor:pointer;display:inline";
            return show ? void_ : hide;
        }

        /// <summary>
        ///  删除房源
        /// </summary>
        private void Delete(int houseId)
        {
            // Only houses on the current page can be deleted. The house is taken off the queue
            // waiting for detail crawling, removed from the database, and counted off the unread
            // total for its spider type if it was unread.
            RemindHouseInfo pageData = null;
            if (_currPageHouseDic.TryGetValue(houseId, out pageData))
            {
                // 将其从等待详细抓取队列中移除
                WaitCrawlInfopage.Remove(pageData);
                // 将房源从数据库中删除
                // ReSharper disable AssignNullToNotNullAttribute
                DataAccess.DeletePageInfoByHouseId(pageData);
                // ReSharper restore AssignNullToNotNullAttribute
                if (!pageData.IsRead)
                {
                    UnreadHouse.Reduction(pageData.ListpagerKey.SpiderType);
                }
            }
        }

        /// <summary>
        ///  标记为已读
        /// </summary>
        private void SetHasRead(int houseId)
        {
            RemindHouseInfo pageData = null;
            if (_currPageHouseDic.TryGetValue(houseId, out pageData))
            {
                // The unread state is captured before IsRead is set. A second call for the same
                // house finds it already read and does not lower the unread count again.
                bool wasUnread = !pageData.IsRead;
                pageData.IsRead = true;
                // 通知等待详细抓取队列该房源已读
                WaitCrawlInfopage.HasRead(pageData);
                // 在数据库中将房源标记为已读
                // ReSharper disable AssignNullToNotNullAttribute
                DataAccess.MarkPageAsReadByHouseId(pageData);
                // ReSharper restore AssignNullToNotNullAttribute
                if (wasUnread)
                {
                    UnreadHouse.Reduction(pageData.ListpagerKey.SpiderType);
                }
            }
        }

        #endregion

        /// <summary>
        /// 设置快捷搜索
        /// </summary>
        private void SetShortcutOfKeywords()
        {
            // One clickable div is built per configured keyword. Each keyword goes unencoded into
            // a single-quoted JavaScript literal and into the HTML, so it must not contain quotes
            // or markup characters.
            MethodInvoker mi = delegate
            {
                var sb = new StringBuilder();
                foreach (var keyword in ExtracterConfig.Keywords)
                {
                    sb.Append("<div style=\"margin-left: 3px; margin-top: 3px;\" ");
                    sb.Append("   onmouseover=\"this.style.backgroundColor='#d2ffa6'\" ");
                    sb.Append("   onmouseout=\"this.style.backgroundColor=''\" ");
                    sb.Append("   onclick=\"searchForShortcutofkeywords('"+keyword+"')\" >");
                    sb.Append(keyword);
                    sb.Append("</div>");
                }
                // Writes into the container cached by the last BuildHtml, so this only reaches the
                // live page when it runs after BuildHtml.
                _divShortcutOfKeywordsHE.InnerHtml = sb.ToString();
            };
            try
            {
                // Invoke lets the method be called both during LoadData and from
                // SpiderConfig_Click after the configuration dialog closes.
                this.wb_HouseList.Invoke(mi);
            }
            catch (Exception e)
            {
                RemindLogManager.Error(this.ToString() + " SetSpiderStatusMsg error ", e);
            }
        }

        /// <summary>
        ///  设置采集状态信息
        /// </summary>
        private void SetSpiderStatusMsg()
        {
            try
            {
                HtmlElement msgSC = wb_HouseList.Document.GetElementById("div_SpiderStatusMsg");
                // Three messages: off asks the user to enable reminders, on for a company user
                // reports downloading from the store server, and on for others reports that
                // crawling is running.
                if (ExtracterConfig.EnableRemindPersonalHouse)
                {
                    if (HouseGlobal.CurrentUser.IsCompanyUser)
                    {
                        msgSC.InnerHtml = "<span style=\"color: blue;\">正在从门店服务器下载个人房源...</span>";
                    }
                    else
                    {
                        msgSC.InnerHtml = "<span style=\"color: green;\">个人新房源提醒功能已经开启，正在抓取房源中...</span>";
                    }
                }
                else
                {
                    msgSC.InnerHtml = "<span style=\"color: Red;\">个人房源提醒功能没有开启，请点击左边的配置链接开启提醒。</span>";
                }
            }
            catch (Exception e)
            {
                RemindLogManager.Error(this.ToString() + " SetSpiderStatusMsg error ", e);
            }
        }

        /// <summary>
        /// 设置输入框值
        /// </summary>
        private void SetInputKeyword()
        {
            try
            {
                HtmlElement inputKeyword = wb_HouseList.Document.GetElementById("txt_Keyword");
                // An empty stored keyword puts the placeholder text back, which ButSearch_Click
                // then maps back to an empty keyword.
                string value = _searchArgs.HouseArgs.Keyword;
                if (string.IsNullOrEmpty(value))
                {
                    value = _defTxtKeywordValue;
                }
                inputKeyword.SetAttribute("value", value);
            }
            catch (Exception e)
            {
                RemindLogManager.Error(this.ToString() + " SetInputKeyword error ", e);
            }
        }

        /// <summary>
        ///  设置近时间内的房源更新条数
        /// </summary>
        private void SetNewHouseCount()
        {
            MethodInvoker mi = delegate
            {
                HtmlElement strong_NewHuoseCount = wb_HouseList.Document.GetElementById("strong_NewHuoseCount");
                if (strong_NewHuoseCount != null)
                {
                    // The display is capped. For example, 1200 new houses show as "999+" and 57
                    // shows as "57".
                    strong_NewHuoseCount.InnerText = _newHouseDataCount > 999
                                                         ? "999+"
                                                         : _newHouseDataCount.ToString();
                }
            };
            try
            {
                this.wb_HouseList.Invoke(mi);
            }
            catch (Exception e)
            {
                RemindLogManager.Error(this.ToString() + " SetNewHouseCount error ", e);
            }
        }

        /// <summary>
        ///  获取当前界面的新房源数量
        /// </summary>
        public int GetNewHouseCount()
        {
            // Reads the number currently shown in the DOM, not the _newHouseDataCount field. The
            // delegate writes into the captured local, and it stays 0 if the element is missing or
            // its text isn't numeric.
            int newHouseCount = 0;
            MethodInvoker mi = delegate
            {
                HtmlElement strong_NewHuoseCount = wb_HouseList.Document.GetElementById("strong_NewHuoseCount");
                if (strong_NewHuoseCount != null)
                {
                    Int32.TryParse(strong_NewHuoseCount.InnerText, out newHouseCount);
                }
            };
            try
            {
                this.wb_HouseList.Invoke(mi);
            }
            catch (Exception e)
            {
                RemindLogManager.Error(this.ToString() + " GetNewHouseCount error ", e);
            }
            return newHouseCount;
        }

        /// <summary>
        ///  设置 左上角快捷方式 未读条数
        /// </summary>
        private void SetUnreadCount(SpiderType spiderType)
        {
            MethodInvoker mi = delegate
            {
                // The span id is built from the enum's integer value. For example, value 1 gives
                // span_SpiderTypeArgs_1. Counts above 9999 show as "[9999+]".
                string spanId = string.Format("span_SpiderTypeArgs_{0}", (int)spiderType);
                HtmlElement element = wb_HouseList.Document.GetElementById(spanId);
                if (element != null)
                {
                    int count = UnreadHouse.GetCount(spiderType);
                    element.InnerText = string.Format("[{0}]", count > 9999 ? "9999+" : count.ToString());
                }
            };
            try
            {
                this.wb_HouseList.Invoke(mi);
            }
            catch (Exception e)
            {
                RemindLogManager.Error(this.ToString() + " SetNewHouseCount error ", e);
            }
        }
        #region 爬虫提醒管理类 -> 事件处理
        /// <summary>
        ///  获取新房源时将调用该方法
        /// </summary>
        private void GetNewHouseDataHandler(RemindHouseInfo data)
        {
            // Each new house raises both the page's new-house counter and the unread count for its
            // spider type.
            _newHouseDataCount++;

            UnreadHouse.Plus(data.ListpagerKey.SpiderType);

            // In auto mode the list reloads on the tenth new house, and LoadData resets the
            // counter to 0. For example, the ninth arrival only shows 9, while the tenth rebuilds
            // the page. In manual mode only the number is updated.
            if (ExtracterConfig.IsAutRefForGetNewHouse &&
                _newHouseDataCount >= 10)
            {
                LoadData();
            }
            else
            {
                SetNewHouseCount();
            }
        }

        /// <summary>
        ///  获取到当前房源的详细信息后调用该方法
        /// </summary>
        private void GetDetailedHouseInfoHandler(RemindHouseInfo data)
        {
            // Replaces a placeholder row with the detailed markup, but only when that house is
            // rendered on the current page. Otherwise nothing changes.
            MethodInvoker mi = delegate
            {
                HtmlElement ddd =
                    wb_HouseList.Document.GetElementById("Table_DataItem_" + data.HouseId);
                if (ddd != null)
                {
                    ddd.OuterHtml = BuildDetailedDataItem(data);
                    // The dictionary gets the new data object, so later clicks on this row read
                    // the detailed contact fields.
                    _currPageHouseDic[data.HouseId] = data;
                    // Setting OuterHtml replaces the element in the DOM, so the old reference no
                    // longer points at the live row. It is looked up again by id before its events
                    // are bound.
                    ddd =
                   wb_HouseList.Document.GetElementById("Table_DataItem_" + data.HouseId);
                    if (ddd != null)
                    {
                        BindDataItemEvent(ddd);
                    }
                }
            };
            try
            {
                this.wb_HouseList.Invoke(mi);
            }
            catch (Exception e)
            {
                RemindLogManager.Error(this.ToString() + " GetDetailedHouseInfoHandler error ", e);
            }
        }

        /// <summary>
        ///  获取到当前房源在黑名单中
        /// </summary>
        private void GetDetailedInBlackListHandler(RemindHouseInfo data)
        {
            // Replaces the row with a notice when the house is on the current page. Nothing here
            // touches the database or _currPageHouseDic.
            MethodInvoker mi = delegate
            {
                HtmlElement ddd =
                    wb_HouseList.Document.GetElementById("Table_DataItem_" + data.HouseId);
                if (ddd != null)
                {
                    ddd.OuterHtml =
                        "<table><tr><td><br /><span style=\"font-size: 12px;\"><b>该房源联系电话在黑名单列表中 已删除</b></span><br /><br /></td></tr></table>";
                }
            };
            try
            {
                this.wb_HouseList.Invoke(mi);
            }
            catch (Exception e)
            {
                RemindLogManager.Error(this.ToString() + " GetDetailedInBlackListHandler error ", e);
            }
        }
        #endregion



        /// <summary>
        ///  格式化时间
        /// </summary>
        /// <param name="time">时间</param>
        /// <param name="isNew">是否是最新时间</param>
        /// <returns></returns>
        private string FormatTime(DateTime time, out bool isNew)
        {
            // Classifies a publish time against the server clock HouseGlobal.SrvDateTime. Only
            // times on the same calendar day set isNew.
            isNew = false;
            string rs = string.Empty;
            DateTime now = HouseGlobal.SrvDateTime;
            if (now.Year == time.Year && now.Month == time.Month && now.Day == time.Day)
            {
                isNew = true;
                TimeSpan ts = HouseGlobal.SrvDateTime - time;
                // Same-day buckets: under 1 minute gives "just now" (including times slightly in
                // the future, whose span is negative). For example, 7 minutes gives "7 minutes",
                // 25 minutes gives the 30-minute bucket, and 90 minutes gives the 2-hour bucket.
                // More than 5 hours gives "today".
                if (ts.TotalMinutes < 1)
                {
                    rs = "刚刚";
                }
                else if (ts.TotalMinutes <= 10)
                {
                    // ts.Minutes is the minutes part of the span. For example, 9.8 minutes shows
                    // as 9.
                    rs = ts.Minutes + "分钟内";
                }
                else if (ts.TotalMinutes <= 20)
                {
                    rs = "20分钟内";
                }
                else if (ts.TotalMinutes <= 30)
                {
                    rs = "30分钟内";
                }
                else if (ts.TotalHours <= 1)
                {
                    rs = "1个小时内";
                }
                else if (ts.TotalHours <= 2)
                {
                    rs = "2个小时内";
                }
                else if (ts.TotalHours <= 3)
                {
                    rs = "3个小时内";
                }
                else if (ts.TotalHours <= 4)
                {
                    rs = "4个小时内";
                }
                else if (ts.TotalHours <= 5)
                {
                    rs = "5个小时内";
                }
                else
                {
                    rs = "今天";
                }
            }
            else if (now.Year == time.Year && now.Month == time.Month && now.Day == time.Day + 1)
            {
                rs = "昨天";
            }
            else
            {
                // Anything else shows the full date and time. For example, a time from two weeks
                // earlier shows as a "2015.03.04 18:30"-style string.
                rs = time.ToString("yyyy.MM.dd HH:mm");
            }

            return rs;
        }
        #region get/set prop





        /// <summary>
        /// 显示所有抓取的房源信息
        /// </summary>
        public Panel MainPanel
        {
            // Returns the designer-created panel that holds the browser.
            get
            {
                return this.mainPanel;
            }
        }
        #endregion
    }
}
