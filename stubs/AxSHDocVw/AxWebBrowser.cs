// Stand-in for the ActiveX interop of Internet Explorer's browser control, which can't run here.
// It shows the page's text plainly, with no rendering, and raises DocumentComplete once the page is loaded.
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace AxSHDocVw
{
    public delegate void DWebBrowserEvents2_DocumentCompleteEventHandler(object sender, DWebBrowserEvents2_DocumentCompleteEvent e);

    public class DWebBrowserEvents2_DocumentCompleteEvent
    {
        public object uRL;

        public DWebBrowserEvents2_DocumentCompleteEvent(object uRL)
        {
            this.uRL = uRL;
        }
    }

    public class AxWebBrowser : TextBox
    {
        private string url;

        public event DWebBrowserEvents2_DocumentCompleteEventHandler DocumentComplete;

        public AxWebBrowser()
        {
            this.Multiline = true;
            this.ReadOnly = true;
            this.ScrollBars = ScrollBars.Vertical;
        }

        /// <summary>
        /// Loads the page once the control has a window, from the message loop, so that a handler
        /// added after this call still hears DocumentComplete.
        /// </summary>
        public void Navigate(string url)
        {
            this.url = url;
            if(IsHandleCreated)
            {
                BeginInvoke(new MethodInvoker(LoadPage));
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if(url != null)
            {
                BeginInvoke(new MethodInvoker(LoadPage));
            }
        }

        private void LoadPage()
        {
            this.Text = Regex.Replace(File.ReadAllText(url), "<[^>]*>", " ").Trim();
            if(DocumentComplete != null)
            {
                DocumentComplete(this, new DWebBrowserEvents2_DocumentCompleteEvent(url));
            }
        }
    }
}
