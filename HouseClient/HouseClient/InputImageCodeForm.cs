using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace HouseClient
{
    /// <summary>
    /// Shows a site's captcha image and prompt; 换一张 reloads the image, 确定 sends the typed code to the site
    /// (InputImageCodeCallback) off the UI thread. The site answers (false, msg) to ask again, (true, ...) to close.
    /// </summary>
    public class InputImageCodeForm : Form
    {
        private readonly InputImageCodeArgs _args;
        private readonly Label lblPrompt;
        private readonly PictureBox picCode;
        private readonly Button btnRefresh;
        private readonly Button btnCancel;
        public readonly TextBox txtCode;
        public readonly Button btnOk;
        private int _holds = 1;
        private bool _busy;

        /// <summary>True once the site accepted a code, or when the dialog is closed because it is no longer needed.</summary>
        public bool Answered;

        /// <summary>Raised once the dialog is closed and no answer is being sent.</summary>
        public event EventHandler Released;

        public InputImageCodeForm(InputImageCodeArgs args)
        {
            _args = args;
            Text = "请输入验证码" + (args.Sender.WebSite != null ? " - " + args.Sender.WebSite.SiteName : string.Empty);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 150);

            lblPrompt = new Label();
            lblPrompt.SetBounds(12, 10, 296, 20);
            lblPrompt.Text = args.Prompt;
            picCode = new PictureBox();
            picCode.SetBounds(12, 36, 140, 44);
            picCode.SizeMode = PictureBoxSizeMode.Zoom;
            picCode.BorderStyle = BorderStyle.FixedSingle;
            picCode.Image = args.Image;
            btnRefresh = new Button();
            btnRefresh.SetBounds(164, 46, 80, 24);
            btnRefresh.Text = "换一张";
            txtCode = new TextBox();
            txtCode.SetBounds(12, 92, 140, 24);
            btnOk = new Button();
            btnOk.SetBounds(164, 110, 70, 26);
            btnOk.Text = "确定";
            btnCancel = new Button();
            btnCancel.SetBounds(240, 110, 70, 26);
            btnCancel.Text = "取消";
            Controls.AddRange(new Control[] { lblPrompt, picCode, btnRefresh, txtCode, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;

            btnOk.Click += btnOk_Click;
            btnRefresh.Click += btnRefresh_Click;
            btnCancel.Click += delegate { Close(); };
            FormClosing += delegate(object sender, FormClosingEventArgs e) { e.Cancel = _busy && !Answered; };
            FormClosed += delegate { Release(); };
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string code = txtCode.Text.Trim();
            if (code.Length == 0 || _busy)
            {
                return;
            }
            SetBusy(true);
            Interlocked.Increment(ref _holds);
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    _args.Sender.InputImageCodeCallback(code, delegate(bool ok, string msg)
                    {
                        OnUI(delegate
                        {
                            if (ok)
                            {
                                Answered = true;
                                Close();
                            }
                            else
                            {
                                lblPrompt.Text = string.IsNullOrEmpty(msg) ? "验证码错误，请重新输入" : msg;
                                txtCode.Text = string.Empty;
                            }
                        });
                    });
                }
                catch (Exception ex)
                {
                    _args.Sender.Abort(ex);
                }
                finally
                {
                    OnUI(delegate { SetBusy(false); });
                    Release();
                }
            });
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            btnRefresh.Enabled = false;
            ThreadPool.QueueUserWorkItem(delegate
            {
                Image image = null;
                try
                {
                    _args.Sender.ReGetImageCode(delegate(Image img) { image = img; });
                }
                catch (Exception ex)
                {
                    LogManager.Error("ReGetImageCode", ex);
                }
                OnUI(delegate
                {
                    if (image != null)
                    {
                        picCode.Image = image;
                    }
                    btnRefresh.Enabled = true;
                });
            });
        }

        private void SetBusy(bool busy)
        {
            _busy = busy;
            btnOk.Enabled = !busy;
            btnCancel.Enabled = !busy;
        }

        private void OnUI(MethodInvoker action)
        {
            try
            {
                if (!IsDisposed && IsHandleCreated)
                {
                    BeginInvoke(action);
                }
            }
            catch (InvalidOperationException)
            {
            }
        }

        private void Release()
        {
            if (Interlocked.Decrement(ref _holds) == 0 && Released != null)
            {
                Released(this, EventArgs.Empty);
            }
        }
    }
}
