using System.Windows.Forms;
using Wave.UserInterface.Controls;

namespace Wave.SecurityCenter
{
    /// <summary>
    /// Shows an HTML plug-in's page in the browser control.
    /// </summary>
    public class HtmlTabPage : BrowserTabPage
    {
        public readonly AxSHDocVw.AxWebBrowser Browser;

        public HtmlTabPage(Plugin p)
        {
            this.Text = p.Name;
            Browser = new AxSHDocVw.AxWebBrowser();
            Browser.Dock = DockStyle.Fill;
            this.Controls.Add(Browser);
            Browser.Navigate(p.Source);
        }
    }
}
