using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

namespace TellMeMoreBrowser
{
    /// <summary>
    /// Window of an online test: shows the test page given by the site
    /// (LaunchTestUrlForTmmBrowser); the browser fetches the score when it closes.
    /// </summary>
    public class FormTest : Form
    {
        private WebBrowser _webBrowser;
        private string _url;

        public FormTest(string url)
        {
            _url = url;
            _webBrowser = new WebBrowser();
            _webBrowser.Dock = DockStyle.Fill;
            _webBrowser.ScriptErrorsSuppressed = true;
            Controls.Add(_webBrowser);
            ClientSize = new Size(1012, 680);
            StartPosition = FormStartPosition.CenterParent;
            Text = ConfigurationManager.AppSettings["ProductName"];
            Load += new EventHandler(FormTest_Load);
        }

        private void FormTest_Load(object sender, EventArgs e)
        {
            _webBrowser.Navigate(new Uri(_url));
        }
    }
}
