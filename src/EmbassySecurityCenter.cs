/*
 * Builds the main window of a Windows Forms application that hosts plugins as tabs. Main first
 * checks that the license was accepted and that the registry reports a browser version starting
 * with "6", then constructs the form. The form collects plugins either from one path given on the
 * command line or by scanning plugin folders for *.esc files. It keeps the highest version per
 * identifier, sorts the survivors by Order with PluginSorter, and adds one tab per plugin.
 * SettingsManager reads and writes license settings in a per-user XML file and an application XML
 * file, and F1 or a /help argument opens a localized help file.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using System.Resources;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using Microsoft.Win32;
using Wave.UserInterface;
using Wave.UserInterface.Controls;
using System.Runtime.InteropServices;
using Wave.Configuration;

namespace Wave.SecurityCenter
{
    /// <summary>
    /// The form is also a message filter, registered in the Load handler, so an F1 key press
    /// anywhere in the application's message loop reaches PreFilterMessage.
    /// </summary>
    public class EmbassySecurityCenter : System.Windows.Forms.Form,System.Windows.Forms.IMessageFilter
    {
        private System.Windows.Forms.Panel titlePanel;
        /// <summary>
        /// Receives one tab per plugin, added in the order the plugins list holds after
        /// FilterPlugins.
        /// </summary>
        private Wave.UserInterface.Controls.BrowserTabControl browser;
        /// <summary>
        /// Filled by the constructor, rebuilt and sorted by FilterPlugins, then read by
        /// InstallPlugins to create tabs.
        /// </summary>
        private ArrayList plugins;
        private ResourceManager LocRM;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Passes null, so the constructor below scans the plugin folders instead of loading a
        /// single file.
        /// </summary>
        public EmbassySecurityCenter():this(null)
        {
            LocRM = new System.Resources.ResourceManager("Wave.SecurityCenter.Resource1",this.GetType().Assembly);
        }
        /// <summary>
        /// The steps run in a fixed order: collect plugins, filter, install tabs, then show the
        /// form.
        /// </summary>
        public EmbassySecurityCenter(string path)
        {
            LocRM = new System.Resources.ResourceManager("Wave.SecurityCenter.Resource1",this.GetType().Assembly);

            plugins = new ArrayList();

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // The form stays hidden with a wait cursor while plugins load and tabs are built.
            this.Hide();
            this.Cursor = Cursors.WaitCursor;

            Assembly exeAssembly = Assembly.GetExecutingAssembly();
            string assemblyLocation = exeAssembly.Location;
            assemblyLocation.Replace("\\EmbassySecurityCenter.exe","");

            //This little block is to shortcut the plugin folder stuff
            //for preview release 1.x
            if (path != null)
            {
                // This load is outside any try, so a plugin file that fails to load propagates to
                // Main, which shows its launch error.
                Plugin p = new Plugin(path);
                plugins.Add(p);
            }
            else
            {
                // If the scan fails, the error is shown in a box and the form still opens with
                // whatever plugins were collected before the failure.
                try
                {
                    FindPlugins();
                }
                catch(Exception e)
                {
                    string msg = e.Message;
                    // Uses the inner exception's stack trace when there is one, otherwise the
                    // outer exception's.
                    string stack = (e.InnerException != null ? e.InnerException : e).StackTrace;
                    MessageBox.Show(msg+"\n"+stack,"EMBASSY Security Center");
                }
            }

            // Filtering must come before installing, so duplicate identifiers never produce extra
            // tabs and tabs follow Order.
            FilterPlugins();
            InstallPlugins();
            this.Cursor = Cursors.Default;
            this.Show();
        }

        /// <summary>
        /// Runs each time any HTML tab finishes loading a page, so the same border and color are
        /// simply set again on later loads.
        /// </summary>
        private void DocumentCompleteHandler(object sender,
            AxSHDocVw.DWebBrowserEvents2_DocumentCompleteEvent e)
        {
            titlePanel.BorderStyle = BorderStyle.None;
            titlePanel.BackColor = Color.White;
        }
        private void InstallPlugins()
        {
            foreach(Plugin p in plugins)
            {
                BrowserTabPage tab;
                // Plugins with an HTML container get a browser-backed tab wired to
                // DocumentCompleteHandler, and every other container type gets a ControlTabPage.
                if (p.Container == Plugin.ContainerType.HTML)
                {

                    tab = new HtmlTabPage(p);
                    ((HtmlTabPage)tab).Browser.DocumentComplete += new AxSHDocVw.DWebBrowserEvents2_DocumentCompleteEventHandler(DocumentCompleteHandler);
                }
                else //Control and Other
                {
                    tab = new ControlTabPage(p);
                }

                this.browser.TabPages.Add(tab);
            }

        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Designer components are released only on explicit disposal, while base disposal
            // always runs.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }


		#region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EmbassySecurityCenter));
            this.titlePanel = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.browser = new Wave.UserInterface.Controls.BrowserTabControl();
            this.titlePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // titlePanel
            // 
            this.titlePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.titlePanel.Controls.Add(this.pictureBox1);
            this.titlePanel.Location = new System.Drawing.Point(6, 4);
            this.titlePanel.Name = "titlePanel";
            this.titlePanel.Size = new System.Drawing.Size(648, 62);
            this.titlePanel.TabIndex = 1;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.BackColor = System.Drawing.Color.LightGray;
            this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(648, 62);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // browser
            // 
            this.browser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.browser.BackColor = System.Drawing.SystemColors.Desktop;
            this.browser.ButtonActiveColor = System.Drawing.Color.White;
            this.browser.ButtonInactiveColor = System.Drawing.Color.White;
            this.browser.IDEPixelArea = false;
            this.browser.Location = new System.Drawing.Point(6, 72);
            this.browser.Name = "browser";
            this.browser.Orientation = Wave.UserInterface.Controls.BrowserTabControl.Positions.Top;
            this.browser.Size = new System.Drawing.Size(648, 462);
            this.browser.TabIndex = 0;
            this.browser.TextInactiveColor = System.Drawing.Color.White;
            // 
            // EmbassySecurityCenter
            // 
            this.AutoScale = false;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.Desktop;
            this.ClientSize = new System.Drawing.Size(656, 538);
            this.Controls.Add(this.browser);
            this.Controls.Add(this.titlePanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "EmbassySecurityCenter";
            this.Text = "EMBASSY Security Center";
            this.Load += new System.EventHandler(this.ESCForm_Load);
            this.titlePanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
        [STAThread]
        static void Main(string []args)
        {
           
            // read commandline options
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentCulture.Name);
            // Main sets the UI culture to the current culture, so the strings below load in that
            // language.
            Assembly CurrentAssembly = Assembly.GetExecutingAssembly();
            ResourceManager LocRM = new System.Resources.ResourceManager("Wave.SecurityCenter.Resource1",CurrentAssembly);

            // Any argument equal to "/help" opens help in a separate process and exits before the
            // license check or the window.
            foreach (string arg in args)
            {
                // if just one help option specified, don't start normally
                if(arg.CompareTo("/help") == 0)
                {   
                    ShowHelpNonModal();
                    return;
                }
            }        

            // When SingleApplication.Run() returns false, the else branch calls its string
            // overload with the window title and ignores any exception.
            if(SingleApplication.Run())
            {

                try
                {
                    SettingsManager manager = new SettingsManager();
                    // The EULA type comes from the application-level config, and the value "ETS"
                    // delegates the acceptance check to the native DLL.
                    string eulaType = (string)manager.GetValue(SettingsManager.TYPECODE.APP_EULA_TYPE);
                    if(eulaType == "ETS")
                    {
                        if(!ETSWasEulaAccepted())
                        {
                            return;
                        }
                    }
                    else
                    {
                        // Otherwise the per-user flag decides, and the license dialog is shown
                        // only while it is false.
                        bool accepted = (bool)manager.GetValue(SettingsManager.TYPECODE.USER_LICENSE_ACCEPTED);
                        if(!accepted)
                        {
                            eula licenseForm = new eula();
                            licenseForm.ShowDialog();
                            // Any result other than Yes, including closing the dialog, ends the
                            // application.
                            if(licenseForm.DialogResult != DialogResult.Yes)
                            {		
                                return;
                            }
                            // Stored only after Yes, so later launches skip the dialog.
                            manager.SetValue(SettingsManager.TYPECODE.USER_LICENSE_ACCEPTED,true,TypeCode.Boolean);
                        }
                    }
                }
                catch(Exception exc)
                {
                    // Any failure while reading settings or showing the dialog ends startup after
                    // this message.
                    MessageBox.Show(LocRM.GetString("resstrError")+" "+exc.Message,"EMBASSY Security Center");
                    return;
                }

                string IEVersion ="";
                try
                {
                    // The version string must start with "6". For example, "6.0.2900" passes,
                    // while "7.0" throws here, and a missing key or value also lands in the catch.
                    RegistryKey RK= Registry.LocalMachine.OpenSubKey(IERegPath);
                    IEVersion = (string)RK.GetValue("Version");
                    RK.Close();
                    if(!IEVersion.StartsWith("6"))
                    {
                        throw new Exception();
                    }
                }
                catch(Exception)
                {
                    // Joins three localized strings with line breaks into a single message.
                    string msg = LocRM.GetString("resstrIENotFound");
                    msg += "\n";
                    msg += LocRM.GetString("resstrAppExit");
                    msg += "\n\n";
                    msg += LocRM.GetString("resstrInstallIE");
                    MessageBox.Show(msg,"EMBASSY Security Center");
                    return;
                }

                // now that we know IE 6 exists, we will rely on shdocvw.dll to contain
                // all the necessary inforation on how to show the splash screen, and
                // to display html contents.  hopefully they won't randomly change things
                // around.
                try
                {
                    // DoEvents lets the splash screen paint before the constructor runs, which can
                    // take a while.
                    SplashScreen.ShowSplashScreen();
                    Application.DoEvents();
                    EmbassySecurityCenter exp=null;
                    // Only the first argument is used, as a plugin file path.
                    if(args.Length > 0)
                        exp = new EmbassySecurityCenter(args[0]);
                    else
                        exp = new EmbassySecurityCenter();
                    SplashScreen.CloseForm();
                    // Pauses one second after the splash closes before the form is passed to
                    // SingleApplication.Run.
                    System.Threading.Thread.Sleep(1000);
                    SingleApplication.Run(exp);
                }
                catch(Exception)
                {
                    // Any exception from building or running the form ends in this stop-icon
                    // message.
                    MessageBox.Show(LocRM.GetString("resstrAppLaunchError"),"EMBASSY Security Center", MessageBoxButtons.OK,MessageBoxIcon.Stop);
                }

            }
            else
            {
                try
                {
                    SingleApplication.Run("EMBASSY Security Center");
                }
                catch
                {
                }
            }
            
        }

        /// <summary>
        /// The key code is the low 16 bits of WParam. A key-down of F1 is consumed by returning
        /// true, so no control receives it, and all other messages pass on.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            Keys keyData = (Keys)((int)m.WParam & 0xFFFF);

            if(m.Msg == WM_KEYDOWN && keyData == Keys.F1)
            {
                ShowHelpModal();
                return true;
            }
            return false;
        }

        /// <summary>
        /// The filter is registered only once the form has loaded, so F1 before that does not open
        /// help.
        /// </summary>
        private void ESCForm_Load(object sender, System.EventArgs e)
        {
            Application.AddMessageFilter(this);
        }
                
        /// <summary>
        /// Keeps only the highest Version for each Identifier, e.g. two entries for one identifier
        /// with versions 1 and 2 leave just version 2. On equal versions the first one seen stays,
        /// and the working folder is scanned before the per-user folder.
        /// </summary>
        private void FilterPlugins()
        {
            // just in case two separate dlls have created entries with the same identifier
            // (dll writer has screwed up), weed out the identifier and only keep the latest version
            Hashtable version = new Hashtable();
            // The Hashtable is keyed by Identifier, and the strict > comparison keeps the earlier
            // entry when versions are equal.
            foreach(Plugin p in plugins)
            {
                if(!version.ContainsKey(p.Identifier))
                {
                    version.Add(p.Identifier, p);
                }
                else
                {
                    Plugin p2 = version[p.Identifier] as Plugin;
                    if(p.Version > p2.Version)
                    {
                        version[p.Identifier] = p;
                    }          
                }
            }
            // Hashtable.Values does not follow insertion order, so the rebuilt list is sorted by
            // Order afterwards.
            plugins.Clear();
            foreach(Plugin latest in version.Values)
            {
                plugins.Add(latest);
            }
        
            PluginSorter sorter = new PluginSorter();
            // ArrayList.Sort is not stable, so plugins with equal Order can end up in any relative
            // order.
            plugins.Sort(0,this.plugins.Count,sorter);
            
        }
        /// <summary>
        /// Searches two places: the plugins subfolder of the current working directory, read only
        /// if it exists, and a plugins folder under the user's application data.
        /// </summary>
        private void FindPlugins()
        {
            // ETS uses the exe dir as a search point for plugins.  We will use
            // the plugins folder under the working directory and under application data
            string currentDirectory = Environment.CurrentDirectory;
            currentDirectory += "\\plugins";
            DirectoryInfo di = new DirectoryInfo(currentDirectory);
            if(di.Exists)
            {
                FileInfo [] fi = di.GetFiles("*.esc");
                foreach(FileInfo f in fi)
                {
                    try
                    {
                        // A file that cannot be loaded as a Plugin is skipped silently, and the
                        // scan continues.
                        Plugin p = new Plugin(f.FullName);
                        plugins.Add(p);
                    }
                    catch
                    {
                    }
                }
            }

            // The per-user path is created one level at a time, so after this block all three
            // folders exist even on a first run.
            currentDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            currentDirectory+="\\Harbor Light Software";
            di = new DirectoryInfo(currentDirectory);
            if(!di.Exists)
            {
                Directory.CreateDirectory(currentDirectory);
            }
            currentDirectory +="\\EMBASSY Security Center";
            di = new DirectoryInfo(currentDirectory);
            if(!di.Exists)
            {
                Directory.CreateDirectory(currentDirectory);
            }
            currentDirectory+="\\plugins";
            di = new DirectoryInfo(currentDirectory);
            if(!di.Exists)
            {
                Directory.CreateDirectory(currentDirectory);
            }
            FileInfo [] fi2 = di.GetFiles("*.esc");
            foreach(FileInfo f in fi2)
            {
                try
                {
                    Plugin p = new Plugin(f.FullName);
                    plugins.Add(p);
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Builds a help file name from the first two letters of the culture name, then returns its
        /// full path, or "" when it is found in neither place. For example, "fr-CA" gives
        /// EmbassySecurityCenter_fr.chm, and "en-US" or any unlisted language gives
        /// EmbassySecurityCenter.chm.
        /// </summary>
        static string GetHelpFile()
        {
            // Show html help now

            string helpFile;
            string helpBase="EmbassySecurityCenter";
            string helpExt = ".chm";
            string locale = CultureInfo.CurrentCulture.Name;

            char[] shortLang = locale.Substring(0,2).ToCharArray();

            // does not have chinese sub locales
            if( (shortLang[0] == 'd' && shortLang[1] == 'e')   ||
                (shortLang[0] == 'e' && shortLang[1] == 's')   ||
                (shortLang[0] == 'f' && shortLang[1] == 'r')   ||
                (shortLang[0] == 'i' && shortLang[1] == 't')   ||
                (shortLang[0] == 'j' && shortLang[1] == 'a')   ||
                (shortLang[0] == 'r' && shortLang[1] == 'u')   ||
                (shortLang[0] == 'p' && shortLang[1] == 't')   ||
                (shortLang[0] == 'k' && shortLang[1] == 'o'))
                helpFile = helpBase + "_"+ locale.Substring(0,2) + helpExt;
            else if(shortLang[0] == 'z' && shortLang[1] == 'h') // chinese may have sub cultures
            {
                // Only the exact name "zh-CN" selects simplified, so "zh-TW" or "zh-SG" both get
                // the zh-CHT file.
                if(locale == "zh-CN") // chinese simplified
                    helpFile = helpBase + "_" + "zh-CHS" + helpExt;
                else // chinese traditional
                    helpFile = helpBase + "_" + "zh-CHT" + helpExt;
            }
            else // english
                helpFile = helpBase + helpExt;

            // if help file exists in current directory, fine
            string fullPath = Environment.CurrentDirectory + "\\" + helpFile;
            // The current directory is checked first, then a fixed vendor folder under the
            // ProgramFiles environment path.
            if(!File.Exists(fullPath))
            {
                // look for it in the program files folder too
                fullPath = Environment.GetEnvironmentVariable("ProgramFiles");
                fullPath+="\\Harbor Light Software\\Embassy Security Center\\";
                fullPath+=helpFile;
                if(!File.Exists(fullPath))
                {
                    fullPath = "";
                }
            }
            return fullPath;
        }

        void ShowHelpModal()
        {
            // Show html help now
            string helpFile = EmbassySecurityCenter.GetHelpFile();

            // An empty path is how GetHelpFile reports that no help file was found.
            if(helpFile.CompareTo("") == 0)  // help file not found
            {
                MessageBox.Show(LocRM.GetString("resstrNoHelpFile"),"EMBASSY Security Center");
            }
            else 
            {
                // Opens the help with this form as parent, for F1 from the running window.
                Help.ShowHelp(this, helpFile);
            }
        }

        /// <summary>
        /// Static because Main calls it before any form exists. It opens the file through its shell
        /// association in a separate process, and its error text is not localized.
        /// </summary>
        static void ShowHelpNonModal()
        {
            // Show html help now
            string helpFile = GetHelpFile();

            if(helpFile.CompareTo("") == 0)  // help file not found
            {
                MessageBox.Show("error finding help","EMBASSY Security Center");
            }
            else 
            {
                Process helpProc = new Process();
                helpProc.StartInfo.RedirectStandardOutput = false;
                helpProc.StartInfo.FileName = helpFile;
                helpProc.StartInfo.UseShellExecute = true;
                helpProc.Start();
            }
        }
        /// <summary>
        /// Native export consulted only when the application config's EULA type is "ETS".
        /// </summary>
        [ DllImport("WxEtsEula.dll")]
        public static extern bool ETSWasEulaAccepted();

        /// <summary>
        /// Key-down message code matched in PreFilterMessage.
        /// </summary>
        const int WM_KEYDOWN = 0x100;
        const int WM_KEYUP = 0x101;
        const string regFeatureName="ESC1";
        const string regPath = @"Software\Harbor Light Software\Common\License"; 
        const string GTLURL="http://activate.harborlight.example:8080/gtlws/soap/Fulfill";
        /// <summary>
        /// Subkey under HKEY_LOCAL_MACHINE whose Version value Main checks.
        /// </summary>
        const string IERegPath ="Software\\\\Microsoft\\\\Internet Explorer";
    }

    /// <summary>
    /// Wraps two XML stores: a per-user file under application data, opened with true so it is
    /// created if absent, and a file beside the executable, opened with false.
    /// </summary>
    class SettingsManager
    {

        public enum TYPECODE
        {
            USER_LICENSE_ACCEPTED,
            APP_EULA_TYPE
        };
        XmlSettingsManager manager; 
        XmlSettingsManager app_manager;
        public SettingsManager()
        {
            // first, try to load the users preferences/settings
            string userPath= Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)+
                "\\Harbor Light Software\\Embassy Security Center";

            // open settings file (or create if it does not exist)
            manager = new XmlSettingsManager(userPath+"\\EmbassySecurityCenter.exe.config",userPath,true);

            // that system xml file, which is only generated at install, holds default values
            // open it.  created app_manager
            Assembly exeAssembly = Assembly.GetExecutingAssembly();
            string fullPath =Directory.GetParent(exeAssembly.Location).FullName;

            app_manager = new XmlSettingsManager(fullPath+"\\EmbassySecurityCenter.exe.config",fullPath,false);
        }
        /// <summary>
        /// On any exception the result is false, whatever the code. A code outside the enum reaches
        /// no case and returns null.
        /// </summary>
        public object GetValue(TYPECODE code)
        {
            object ret=null;
            try
            {
                switch(code)
                {
                    case TYPECODE.USER_LICENSE_ACCEPTED:
                        ret = manager.GetValue(LookupString(code),TypeCode.Boolean);
                        break;
                    case TYPECODE.APP_EULA_TYPE:
                        ret = app_manager.GetValue(LookupString(code),TypeCode.String);
                        break;
                    default:
                        break;
                }
            }
            catch
            {
                switch(code)
                {
                    case TYPECODE.USER_LICENSE_ACCEPTED:
                        ret = false;
                        break;
                    case TYPECODE.APP_EULA_TYPE:
                        ret = false;
                        break;
                    default:
                        ret = false;
                        break;
                }
            }
            return ret;
        }
        /// <summary>
        /// Routes by key prefix: keys starting with "App." go to the application file, and all
        /// others go to the per-user file. It replaces an existing value or adds a new one, then
        /// saves immediately. An unknown code throws from LookupString before anything is written.
        /// </summary>
        public void SetValue(TYPECODE code, object v, TypeCode type)
        {
            string key = LookupString(code);
            if(key.StartsWith("App."))
            {
                // we should store it to app config settings
                if( app_manager.KeyExists(key))
                {
                    app_manager.Replace(key,app_manager.GetValue(key),v);
                }
                else
                {
                    app_manager.AddValue(key,v);
                }
                app_manager.Save();
            }
            else
            {
                if(manager.KeyExists(key))
                {
                    manager.Replace(key,manager.GetValue(key),v);
                }
                else
                {
                    manager.AddValue(key,v);
                }
                manager.Save();
            }
        }

        /// <summary>
        /// Maps each code to its XML key. The "App." prefix is what makes SetValue write to the
        /// application file.
        /// </summary>
        private string LookupString(TYPECODE code)
        {
            string ret=null;
            switch(code)
            {
                case TYPECODE.USER_LICENSE_ACCEPTED:
                    ret = "License Accepted";
                    break;
                case TYPECODE.APP_EULA_TYPE:
                    ret="App.EULAType";
                    break;
                default:
                    throw new Exception("Invalid TYPECODE");
            }
            return ret;
        }
    }

    /// <summary>
    /// Sorts plugins by ascending Order and treats equal Order as equal. The casts throw if the
    /// list holds anything other than Plugin objects.
    /// </summary>
    public class PluginSorter : IComparer
    {
        public PluginSorter()
        {
        }
        public int Compare(object x, object y)
        {
            Plugin pX = (Plugin)x;
            Plugin pY = (Plugin)y;

            if(pX.Order > pY.Order)
            {
                return 1;
            }
            else if(pX.Order < pY.Order)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
    }

}
