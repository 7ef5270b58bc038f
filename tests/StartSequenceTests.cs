/*
 * Tests the start-up pieces. It tries the single-instance claim against a second running process,
 * and it passes an activation request through the request file to a window in the message loop. It
 * also checks the choice of help file by the current culture, reached by reflection because the
 * method is private.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Wave.UserInterface;
using Xunit;

namespace Wave.SecurityCenter.Tests
{
    public class StartSequenceTests
    {
        [Fact]
        public void SecondClaimFailsWhileAnotherProcessHoldsTheFirst()
        {
            string config = MainWindowTests.NewFolder();
            // A separate process, so the lock it holds is not one taken by this test process.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + typeof(EmbassySecurityCenter).Assembly.Location + "\"");
            start.UseShellExecute = false;
            start.EnvironmentVariables["XDG_CONFIG_HOME"] = config;
            Process first = Process.Start(start);
            try
            {
                // Right after its claim the program makes its per-user settings file, then waits in
                // the licence dialog.
                for(int i = 0; i < 300 && Directory.GetFiles(config, "*.config", SearchOption.AllDirectories).Length == 0; i++)
                {
                    // Up to 300 sleeps of 100 ms, about 30 seconds, waiting for the settings file
                    // that shows the claim was made.
                    Thread.Sleep(100);
                }
                Assert.False(SingleApplication.Run());
            }
            finally
            {
                // Ending the process releases its lock for the tests that follow.
                first.Kill();
                first.WaitForExit();
            }
        }

        [Fact]
        public void ActivationRequestReachesTheRunningWindow()
        {
            Form window = new Form();
            window.Text = "EMBASSY Security Center";
            Form other = new Form();
            int activations = 0;
            int seconds = 0;
            System.Windows.Forms.Timer clock = new System.Windows.Forms.Timer();
            clock.Interval = 1000;
            // At second 1 another form takes the front. At second 2 the handler is attached, so
            // the window's first activation is not counted, and a request is written. The 500 ms
            // poll reads it, activates the window, and the handler closes it. Second 10 closes the
            // window anyway so that Application.Run returns.
            clock.Tick += delegate
            {
                // Another window comes to the front, then another instance asks for this one.
                if(++seconds == 1)
                {
                    other.Show();
                }
                else if(seconds == 2)
                {
                    window.Activated += delegate { activations++; window.Close(); };
                    SingleApplication.Run(window.Text);
                }
                else if(seconds == 10)
                {
                    window.Close();
                }
            };
            clock.Start();

            SingleApplication.Run(window);

            clock.Dispose();
            other.Dispose();
            Assert.Equal(1, activations);
        }

        [Fact]
        public void HelpFileIsChosenByCulture()
        {
            string work = MainWindowTests.NewFolder();
            Environment.CurrentDirectory = work;
            // The files are empty; the test only checks which path is chosen.
            File.WriteAllText(Path.Combine(work, "EmbassySecurityCenter_fr.chm"), "");
            File.WriteAllText(Path.Combine(work, "EmbassySecurityCenter_zh-CHS.chm"), "");
            MethodInfo getHelpFile = typeof(EmbassySecurityCenter).GetMethod("GetHelpFile", BindingFlags.NonPublic | BindingFlags.Static);
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // fr-CA expects the neutral fr file and zh-CN the zh-CHS one. zh-TW, with no file
                // written for it, expects an empty string.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-CA");
                Assert.EndsWith("EmbassySecurityCenter_fr.chm", (string)getHelpFile.Invoke(null, null));
                Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
                Assert.EndsWith("EmbassySecurityCenter_zh-CHS.chm", (string)getHelpFile.Invoke(null, null));
                Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-TW");
                Assert.Equal("", getHelpFile.Invoke(null, null));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
