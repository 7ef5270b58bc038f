/*
 * Builds the main window from plug-in files written into fresh temporary folders and checks its
 * tabs. A path argument loads just that plug-in, a bad file throws, and a folder scan keeps one
 * version per identifier sorted by order, with per-user plug-ins added. Tabs finds the single tab
 * strip among the window's controls, and the last test also waits for the page load to change the
 * title panel.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Wave.SecurityCenter;
using Wave.UserInterface.Controls;
using Xunit;

// The tests change the working folder, the environment and the culture of the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Wave.SecurityCenter.Tests
{
    public class MainWindowTests
    {
        internal static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Every file gets class='System.Windows.Forms.Label', which only Control plug-ins load. A
        /// page named after the tab is also written beside it, so a source of name + ".html"
        /// resolves.
        /// </summary>
        static string WritePlugin(string folder, string file, string identifier, int version, int order, string container, string name, string source)
        {
            string path = Path.Combine(folder, file);
            File.WriteAllText(path, string.Format(
                "<plugin identifier='{0}' version='{1}' order='{2}' container='{3}' name='{4}' source='{5}' class='System.Windows.Forms.Label'/>",
                identifier, version, order, container, name, source));
            File.WriteAllText(Path.Combine(folder, name + ".html"), "<html><body>" + name + "</body></html>");
            return path;
        }

        static TabPage[] Tabs(EmbassySecurityCenter window)
        {
            return window.Controls.OfType<BrowserTabControl>().Single().TabPages.Cast<TabPage>().ToArray();
        }

        [Fact]
        public void PluginGivenByPathIsTheOnlyTab()
        {
            string folder = NewFolder();
            WritePlugin(folder, "other.esc", "example.other", 1, 1, "HTML", "Other", "Other.html");
            string path = WritePlugin(folder, "one.esc", "example.one", 1, 2, "HTML", "One", "One.html");

            // Only One shows, though other.esc sits in the same folder.
            using(EmbassySecurityCenter window = new EmbassySecurityCenter(path))
            {
                Assert.Equal(new[] { "One" }, Tabs(window).Select(t => t.Text));
            }
        }

        [Fact]
        public void BrokenPluginFileThrows()
        {
            string path = Path.Combine(NewFolder(), "broken.esc");
            // version='one' makes int.Parse throw.
            File.WriteAllText(path, "<plugin identifier='x' version='one' order='1' container='HTML'/>");

            Assert.ThrowsAny<Exception>(() => new Plugin(path));
            Assert.ThrowsAny<Exception>(() => new EmbassySecurityCenter(path + ".missing"));
        }

        [Fact]
        public void FolderScanKeepsTheHighestVersionOfEachIdentifierInOrder()
        {
            string work = NewFolder();
            string plugins = Path.Combine(work, "plugins");
            string config = Path.Combine(work, "config");
            string userPlugins = Path.Combine(config, "Harbor Light Software", "EMBASSY Security Center", "plugins");
            Directory.CreateDirectory(plugins);
            // The scan is expected to look in plugins under the working folder and to create the
            // per-user folder under config.
            Environment.CurrentDirectory = work;
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
            WritePlugin(plugins, "a.esc", "example.hello", 2, 3, "HTML", "Hello", "Hello.html");
            // This entry has the same identifier, a lower version and a lower order. It would sort
            // first if it were kept, so its absence shows that the higher version won.
            WritePlugin(plugins, "b.esc", "example.hello", 1, 0, "HTML", "Old", "Old.html");
            // The source is absolute, and Path.Combine returns an absolute path unchanged, so the
            // Label type loads from the Windows Forms assembly.
            WritePlugin(plugins, "c.esc", "example.label", 1, 2, "Control", "Label", typeof(Label).Assembly.Location);
            // This file is not XML at all; the window must still be built with the other plug-ins.
            File.WriteAllText(Path.Combine(plugins, "d.esc"), "not a plug-in");

            using(EmbassySecurityCenter window = new EmbassySecurityCenter())
            {
                Assert.Equal(new[] { "Label", "Hello" }, Tabs(window).Select(t => t.Text));
                Assert.IsType<ControlTabPage>(Tabs(window)[0]);
                Assert.IsType<HtmlTabPage>(Tabs(window)[1]);
                Assert.True(Directory.Exists(userPlugins));

                // Once the page has loaded, the title panel turns white.
                Panel title = window.Controls.OfType<Panel>().Single();
                // Up to 100 rounds of 20 ms, about two seconds, pumping messages so the page's
                // load event can run.
                for(int i = 0; i < 100 && title.BackColor != Color.White; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                Assert.Equal(Color.White, title.BackColor);
            }

            // Order 1 puts the user plug-in ahead of Label (2) and Hello (3).
            WritePlugin(userPlugins, "user.esc", "example.user", 1, 1, "HTML", "User", "User.html");
            using(EmbassySecurityCenter window = new EmbassySecurityCenter())
            {
                Assert.Equal(new[] { "User", "Label", "Hello" }, Tabs(window).Select(t => t.Text));
            }
        }
    }
}
