using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using HousePost.Model;

namespace HouseClient
{
    /// <summary>
    /// Runs one house through a list of posting sites on a worker thread: for each site it takes the site class that
    /// logged in before with the account while the site's CheckLogin says its session goes on (else a new one that logs
    /// in), gives it the account and the user's contact data, then posts, deletes or refreshes the house. Captcha
    /// requests open an InputImageCodeForm on the UI thread. Each result is reported through ItemFinished and each
    /// success recorded in HousePostTable.
    /// </summary>
    public class PostDriver
    {
        public const string CreateTableSql = "CREATE TABLE IF NOT EXISTS [HousePostTable] ([Id] INTEGER PRIMARY KEY AUTOINCREMENT, " +
            "[HouseId] INTEGER NOT NULL, [SiteId] INTEGER NOT NULL, [PostTime] DATETIME, [Title] TEXT, [Url] TEXT, [AccountName] TEXT, [RefId] TEXT)";

        /// <summary>The site objects that logged in during this run of the program, by site and account: their sessions go on.</summary>
        private static readonly Dictionary<string, HousePostBase> Sessions = new Dictionary<string, HousePostBase>();

        private readonly Control _ui;
        private readonly object _gate = new object();
        private readonly List<InputImageCodeForm> _dialogs = new List<InputImageCodeForm>();
        private int _phase;
        private bool _done;
        private int _captchas;

        /// <summary>Raised on the worker thread when a site is done.</summary>
        public event Action<PostWebSite, HousePostStatus> ItemFinished;

        /// <summary>Raised on the worker thread after the last site.</summary>
        public event EventHandler Finished;

        /// <param name="ui">The window that owns the captcha dialogs (its handle must exist); without one a captcha fails the site.</param>
        public PostDriver(Control ui)
        {
            _ui = ui;
        }

        public static void EnsureTable()
        {
            DbHelper.EnsureTable(CreateTableSql);
        }

        /// <summary>The site's listing id of the house's last recorded post on that site, or null.</summary>
        public static string GetRefId(int houseId, int siteId)
        {
            EnsureTable();
            object id = DbHelper.ExecuteScalar("SELECT [RefId] FROM [HousePostTable] WHERE [HouseId]=@p0 AND [SiteId]=@p1 ORDER BY [Id] DESC LIMIT 1", houseId, siteId);
            return id == null || id == DBNull.Value ? null : id.ToString();
        }

        /// <summary>The sites the house has been posted to.</summary>
        public static List<PostWebSite> GetPostedSites(int houseId)
        {
            EnsureTable();
            List<PostWebSite> sites = new List<PostWebSite>();
            foreach (DataRow dr in DbHelper.ExecuteQueryDataSet("SELECT DISTINCT [SiteId] FROM [HousePostTable] WHERE [HouseId]=@p0", houseId).Tables[0].Rows)
            {
                PostWebSite site = PostWebSiteManager.Instance.GetPostWebSite(Convert.ToInt32(dr[0]));
                if (site != null)
                {
                    sites.Add(site);
                }
            }
            return sites;
        }

        /// <summary>Runs the sites on a background thread.</summary>
        public Thread Start(int houseId, HouseData house, List<PostWebSite> sites, PostStatus action)
        {
            Thread thread = new Thread(delegate() { Run(houseId, house, sites, action); });
            thread.IsBackground = true;
            thread.Start();
            return thread;
        }

        public void Run(int houseId, HouseData house, List<PostWebSite> sites, PostStatus action)
        {
            foreach (PostWebSite site in sites)
            {
                HousePostStatus status;
                try
                {
                    status = RunSite(houseId, house, site, action);
                    if (status.Success)
                    {
                        Record(houseId, house, site, action, status);
                    }
                }
                catch (Exception ex)
                {
                    LogManager.Error("PostDriver " + site.ClassName, ex);
                    status = new HousePostStatus(false, ex.Message);
                }
                if (ItemFinished != null)
                {
                    ItemFinished(site, status);
                }
            }
            if (Finished != null)
            {
                Finished(this, EventArgs.Empty);
            }
        }

        private HousePostStatus RunSite(int houseId, HouseData house, PostWebSite site, PostStatus action)
        {
            SiteUser user = PostEnableSiteManage.Instance.GetSiteUser(site.SiteId);
            string key = site.SiteId + "\n" + user.UserName + "\n" + user.Password + "\n" + user.CityId;
            HousePostBase post;
            bool kept;
            lock (Sessions)
            {
                kept = Sessions.TryGetValue(key, out post);
            }
            bool loggedIn = kept && post.CheckLogin();
            if (!loggedIn)
            {
                post = site.CreatePost();
            }
            if (post == null)
            {
                return new HousePostStatus(false, "程序中没有该网站的发布类");
            }
            if (string.IsNullOrEmpty(user.UserName))
            {
                return new HousePostStatus(false, "请先设置该网站的账号");
            }
            string refId = null;
            if (action != PostStatus.发布)
            {
                refId = GetRefId(houseId, site.SiteId);
                if (refId == null)
                {
                    return new HousePostStatus(false, "该房源没有在此网站发布过");
                }
            }
            post.CurrentSiteUser = user;
            if (!loggedIn)
            {
                post.CityId = user.CityId;
            }
            post.MobileNo = HouseGlobal.CurrentUser.MobileNO;
            post.DisplayName = HouseGlobal.CurrentUser.DisplayName;
            post.UserInputImageCode = delegate(InputImageCodeArgs args) { ShowCaptcha(args); };

            string message = null;
            if (!loggedIn)
            {
                Wait(delegate(Action done)
                {
                    post.Login(delegate(bool ok, string msg) { loggedIn = ok; message = msg; done(); });
                });
            }
            lock (Sessions)
            {
                if (loggedIn)
                {
                    Sessions[key] = post;
                }
                else
                {
                    Sessions.Remove(key);
                }
            }
            if (!loggedIn)
            {
                return new HousePostStatus(false, "登录失败" + (string.IsNullOrEmpty(message) ? string.Empty : "：" + message));
            }
            if (action == PostStatus.发布)
            {
                house = WithHeaderFooter(house);
            }
            HousePostStatus result = null;
            Wait(delegate(Action done)
            {
                post.RunItem(action, house, refId, delegate(HousePostStatus s) { result = s; done(); });
            });
            return result ?? new HousePostStatus(false, "网站没有返回结果");
        }

        /// <summary>A copy of the house whose content has the enabled header and footer (ContentTemplate) around it.</summary>
        private static HouseData WithHeaderFooter(HouseData house)
        {
            PostEnableSiteManage settings = PostEnableSiteManage.Instance;
            if (!settings.TopContentEnabled && !settings.BottomContentEnabled)
            {
                return house;
            }
            HouseData copy = house.Clone();
            copy.Content = (settings.TopContentEnabled ? settings.TopContentValue : null) + house.Content +
                (settings.BottomContentEnabled ? settings.BottomContentValue : null);
            return copy;
        }

        /// <summary>
        /// Starts a login or an item and waits until it ends: at once, or later while a captcha dialog is open or its
        /// answer is being sent. A start that returns with no end and no dialog open ended without a result.
        /// </summary>
        private void Wait(Action<Action> start)
        {
            int phase;
            lock (_gate)
            {
                phase = ++_phase;
                _done = false;
            }
            start(delegate()
            {
                lock (_gate)
                {
                    if (phase != _phase || _done)
                    {
                        return;
                    }
                    _done = true;
                    Monitor.PulseAll(_gate);
                }
                CloseDialogs();
            });
            lock (_gate)
            {
                while (!_done && _captchas > 0)
                {
                    Monitor.Wait(_gate);
                }
                _done = true;
            }
        }

        private void ShowCaptcha(InputImageCodeArgs args)
        {
            if (_ui == null)
            {
                throw new InvalidOperationException("没有显示验证码的窗口");
            }
            int phase;
            lock (_gate)
            {
                _captchas++;
                phase = _phase;
            }
            _ui.BeginInvoke((MethodInvoker)delegate
            {
                InputImageCodeForm form;
                lock (_gate)
                {
                    if (phase != _phase || _done)
                    {
                        _captchas--;
                        Monitor.PulseAll(_gate);
                        return;
                    }
                    form = new InputImageCodeForm(args);
                    _dialogs.Add(form);
                }
                form.Released += delegate
                {
                    lock (_gate)
                    {
                        _captchas--;
                        Monitor.PulseAll(_gate);
                    }
                };
                form.FormClosed += delegate
                {
                    bool cancelled;
                    lock (_gate)
                    {
                        _dialogs.Remove(form);
                        cancelled = !form.Answered && phase == _phase && !_done;
                    }
                    if (cancelled)
                    {
                        args.Sender.Abort("没有输入验证码");
                    }
                };
                form.Show(_ui);
            });
        }

        // The login or item the dialogs belonged to has ended: they are no longer needed.
        private void CloseDialogs()
        {
            InputImageCodeForm[] forms;
            lock (_gate)
            {
                forms = _dialogs.ToArray();
            }
            if (forms.Length == 0)
            {
                return;
            }
            _ui.BeginInvoke((MethodInvoker)delegate
            {
                foreach (InputImageCodeForm form in forms)
                {
                    form.Answered = true;
                    form.Close();
                }
            });
        }

        private static void Record(int houseId, HouseData house, PostWebSite site, PostStatus action, HousePostStatus status)
        {
            EnsureTable();
            if (action == PostStatus.发布)
            {
                DbHelper.Insert("INSERT INTO [HousePostTable] ([HouseId],[SiteId],[PostTime],[Title],[Url],[AccountName],[RefId]) VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6)",
                    houseId, site.SiteId, HouseGlobal.SrvDateTime, house.Title, status.Url,
                    PostEnableSiteManage.Instance.GetSiteUser(site.SiteId).UserName, status.Id);
            }
            else if (action == PostStatus.删除)
            {
                DbHelper.ExecuteNonQuery("DELETE FROM [HousePostTable] WHERE [HouseId]=@p0 AND [SiteId]=@p1", houseId, site.SiteId);
            }
        }
    }
}
