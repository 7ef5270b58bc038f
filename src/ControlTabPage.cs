using System;
using System.Windows.Forms;
using Wave.UserInterface.Controls;

namespace Wave.SecurityCenter
{
    /// <summary>
    /// Shows a plug-in's own control, filling the page.
    /// </summary>
    public class ControlTabPage : BrowserTabPage
    {
        public ControlTabPage(Plugin p)
        {
            this.Text = p.Name;
            Control control = (Control)Activator.CreateInstance(p.ControlType);
            control.Dock = DockStyle.Fill;
            this.Controls.Add(control);
        }
    }
}
