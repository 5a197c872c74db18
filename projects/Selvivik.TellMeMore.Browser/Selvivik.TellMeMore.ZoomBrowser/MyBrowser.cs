using System;
using System.Windows.Forms;

namespace Selvivik.TellMeMore.ZoomBrowser
{
    /// <summary>
    /// The browser control of TellMeMoreBrowser, with the optical zoom of the hosted browser
    /// (IWebBrowser2.ExecWB OpticalZoom, percent).
    /// </summary>
    public class MyBrowser : WebBrowser
    {
        public void Zoom(int percent)
        {
            object pvaIn = percent;
            ((IWebBrowser2)this.ActiveXInstance).ExecWB(OleCmdId.OpticalZoom, OleCmdExecOpt.DoNotPromptUser, ref pvaIn, IntPtr.Zero);
        }
    }
}
