using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

namespace Selvivik.TellMeMore.Browser
{
    /// <summary>
    /// Splash window shown while the browser starts the site: the product name and a progress bar
    /// that moves while started and is filled when the first page is shown.
    /// </summary>
    public class FormStart : Form
    {
        private Label _label;
        private ProgressBar _progressBar;
        private Timer _timer;
        private Form _owner;

        public FormStart(string[] args, Form owner)
        {
            _owner = owner;
            global::TellMeMoreBrowser.LocalizedStrings text = new global::TellMeMoreBrowser.LocalizedStrings(args.Length > 0 ? args[0] : String.Empty);

            _label = new Label();
            _label.Location = new Point(12, 20);
            _label.Size = new Size(376, 40);
            _label.TextAlign = ContentAlignment.MiddleCenter;
            _label.Text = ConfigurationManager.AppSettings["ProductName"] + Environment.NewLine + text.Get("StrLoading");

            _progressBar = new ProgressBar();
            _progressBar.Location = new Point(12, 70);
            _progressBar.Size = new Size(376, 20);
            _progressBar.Maximum = 100;

            _timer = new Timer();
            _timer.Interval = 200;
            _timer.Tick += new EventHandler(_timer_Tick);

            Controls.Add(_label);
            Controls.Add(_progressBar);
            ClientSize = new Size(400, 110);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            Text = ConfigurationManager.AppSettings["ProductName"];

            Start();
        }

        public void Start()
        {
            _timer.Start();
        }

        public void Stop()
        {
            _timer.Stop();
        }

        public void SetProgressBarToMaximum()
        {
            _timer.Stop();
            _progressBar.Value = _progressBar.Maximum;
        }

        private void _timer_Tick(object sender, EventArgs e)
        {
            // The bar comes back to the start until the first page is shown.
            _progressBar.Value = (_progressBar.Value + 5) % (_progressBar.Maximum + 1);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _timer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
