using System.Drawing;
using System.Windows.Forms;

namespace Wave.UserInterface
{
    /// <summary>
    /// A small borderless window shown while the main window is built. Its picture is a blank
    /// placeholder.
    /// </summary>
    public class SplashScreen : Form
    {
        static SplashScreen splash;

        SplashScreen()
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ShowInTaskbar = false;
            this.Size = new Size(320, 160);
            this.BackColor = Color.White;
        }

        public static void ShowSplashScreen()
        {
            splash = new SplashScreen();
            splash.Show();
        }

        public static void CloseForm()
        {
            splash.Close();
            splash = null;
        }
    }
}
