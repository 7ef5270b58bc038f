using System.IO;
using System.Windows.Forms;

namespace Wave.UserInterface
{
    /// <summary>
    /// Keeps one instance of the program on this machine. The running instance holds a lock on a
    /// file in the temporary folder; another instance leaves the title of the window it wants in
    /// front in a request file, which the running instance reads on a timer.
    /// </summary>
    public class SingleApplication
    {
        static readonly string lockPath = Path.Combine(Path.GetTempPath(), "EmbassySecurityCenter.lock");
        static readonly string requestPath = Path.Combine(Path.GetTempPath(), "EmbassySecurityCenter.request");
        // Held so that the locked stream stays open, and the claim with it, until the process ends.
        static FileStream lockFile;

        /// <summary>
        /// True when no other instance runs. The claim lasts until this process ends.
        /// </summary>
        public static bool Run()
        {
            FileStream file = new FileStream(lockPath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            try
            {
                file.Lock(0, 1);
            }
            catch(IOException)
            {
                file.Close();
                return false;
            }
            lockFile = file;
            return true;
        }

        /// <summary>
        /// Runs the form as the main window and brings it to the front when another instance asks.
        /// </summary>
        public static void Run(Form form)
        {
            Timer requests = new Timer();
            requests.Interval = 500;
            requests.Tick += delegate
            {
                if(File.Exists(requestPath))
                {
                    string title = File.ReadAllText(requestPath);
                    File.Delete(requestPath);
                    if(title == form.Text)
                    {
                        form.Activate();
                    }
                }
            };
            requests.Start();
            Application.Run(form);
        }

        /// <summary>
        /// Asks the running instance to bring its window with this title to the front.
        /// </summary>
        public static void Run(string title)
        {
            File.WriteAllText(requestPath, title);
        }
    }
}
