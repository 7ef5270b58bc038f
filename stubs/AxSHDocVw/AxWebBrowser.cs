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
    }

    public class AxWebBrowser : TextBox
    {
        public event DWebBrowserEvents2_DocumentCompleteEventHandler DocumentComplete;

        public AxWebBrowser()
        {
            this.Multiline = true;
            this.ReadOnly = true;
            this.ScrollBars = ScrollBars.Vertical;
        }

        /// <summary>
        /// Shows the page now and raises DocumentComplete from the message loop, so that a handler
        /// added after this call still hears it.
        /// </summary>
        public void Navigate(string url)
        {
            this.Text = Regex.Replace(File.ReadAllText(url), "<[^>]*>", " ").Trim();
            Timer loaded = new Timer();
            loaded.Interval = 1;
            loaded.Tick += delegate
            {
                loaded.Dispose();
                if(DocumentComplete != null)
                {
                    DocumentComplete(this, new DWebBrowserEvents2_DocumentCompleteEvent());
                }
            };
            loaded.Start();
        }
    }
}
