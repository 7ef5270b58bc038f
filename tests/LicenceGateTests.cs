/*
 * Checks, through separate SettingsManager instances, that settings written by one are read back
 * by the next. It also checks that application keys and per-user keys land in different files.
 */
using System;
using System.IO;
using Xunit;

namespace Wave.SecurityCenter.Tests
{
    public class LicenceGateTests
    {
        [Fact]
        public void AcceptedFlagIsReadBackByTheNextStart()
        {
            // A new empty folder for per-user settings, so no flag from an earlier run is found
            // and the first read is false.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", MainWindowTests.NewFolder());

            Assert.Equal(false, new SettingsManager().GetValue(SettingsManager.TYPECODE.USER_LICENSE_ACCEPTED));
            new SettingsManager().SetValue(SettingsManager.TYPECODE.USER_LICENSE_ACCEPTED, true, TypeCode.Boolean);
            Assert.Equal(true, new SettingsManager().GetValue(SettingsManager.TYPECODE.USER_LICENSE_ACCEPTED));
        }

        [Fact]
        public void AppKeysGoBesideTheExecutableAndOtherKeysToTheUserFile()
        {
            string config = MainWindowTests.NewFolder();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
            string appFile = typeof(SettingsManager).Assembly.Location + ".config";
            // The test writes into the shipped file beside the assembly. Its text is kept here and
            // restored in finally, so later tests read "ESC" again.
            string shipped = File.ReadAllText(appFile);
            try
            {
                SettingsManager manager = new SettingsManager();
                Assert.Equal("ESC", manager.GetValue(SettingsManager.TYPECODE.APP_EULA_TYPE));
                manager.SetValue(SettingsManager.TYPECODE.APP_EULA_TYPE, "ETS", TypeCode.String);
                manager.SetValue(SettingsManager.TYPECODE.USER_LICENSE_ACCEPTED, true, TypeCode.Boolean);

                // Index 0 takes the first per-user .config file found under the new folder.
                string userFile = Directory.GetFiles(config, "*.config", SearchOption.AllDirectories)[0];
                Assert.DoesNotContain("License Accepted", File.ReadAllText(appFile));
                Assert.DoesNotContain("App.EULAType", File.ReadAllText(userFile));
                Assert.Equal("ETS", new SettingsManager().GetValue(SettingsManager.TYPECODE.APP_EULA_TYPE));
            }
            finally
            {
                File.WriteAllText(appFile, shipped);
            }
        }
    }
}
