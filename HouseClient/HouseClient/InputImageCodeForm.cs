/*
 * Shows the captcha a site asked for and runs every network step on the thread pool, bringing
 * results back to the UI thread through OnUI. Its lifetime is counted in _holds: the open dialog
 * holds one and each submitted code holds one while its worker runs. Released is raised only when
 * the last of these lets go, so it comes after the dialog has closed and every submission has
 * finished.
 */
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
    public partial class InputImageCodeForm : Form
    {
        private readonly InputImageCodeArgs _args;
        /// <summary>
        /// Starts at 1 for the open dialog, which is let go in FormClosed.
        /// </summary>
        private int _holds = 1;
        private bool _busy;

        /// <summary>True once the site accepted a code, or when the dialog is closed because it is no longer needed.</summary>
        public bool Answered;

        /// <summary>Raised once the dialog is closed and no answer is being sent.</summary>
        public event EventHandler Released;

        public InputImageCodeForm(InputImageCodeArgs args)
        {
            InitializeComponent();
            _args = args;
            Text = "请输入验证码" + (args.Sender.WebSite != null ? " - " + args.Sender.WebSite.SiteName : string.Empty);
            lblPrompt.Text = args.Prompt;
            picCode.Image = args.Image;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InputImageCodeForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is refused while a code is being sent, except after the site accepted it,
            // because the success reply closes the dialog before SetBusy(false) has run.
            e.Cancel = _busy && !Answered;
        }

        private void InputImageCodeForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Release();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string code = txtCode.Text.Trim();
            // An empty code or a submission in flight does nothing, so at most one callback runs
            // at a time.
            if (code.Length == 0 || _busy)
            {
                return;
            }
            SetBusy(true);
            // Taken on the UI thread before queuing, so closing the dialog meanwhile cannot bring
            // the count to zero while the worker runs.
            Interlocked.Increment(ref _holds);
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    _args.Sender.InputImageCodeCallback(code, delegate(bool ok, string msg)
                    {
                        // A true reply closes the dialog; otherwise the prompt shows msg, or a
                        // default message, and the box is cleared for another try.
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
                    // A throwing callback aborts the sender; the dialog stays open and becomes
                    // usable again.
                    _args.Sender.Abort(ex);
                }
                finally
                {
                    // This is posted after any reply handler, so the UI thread runs it after that
                    // handler.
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
                    // Only an image handed over before ReGetImageCode returns is shown; null or a
                    // failure keeps the old image.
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
                // Posting needs a live handle, so calls after the dialog has gone are dropped; an
                // InvalidOperationException from a handle destroyed between the check and
                // BeginInvoke is swallowed.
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
            // Interlocked because workers and the UI thread both release; only the call that
            // reaches zero raises Released, on whichever thread made it.
            if (Interlocked.Decrement(ref _holds) == 0 && Released != null)
            {
                Released(this, EventArgs.Empty);
            }
        }
    }
}
