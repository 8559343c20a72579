using System;
using System.Collections.Generic;


using System.Resources;

using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using DVDVideoSoft;
using DVDVideoSoft.Utils;
using DVDVideoSoft.Utils.UploadTypes;

using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;

using DVDVideoSoft.DialogForms;
using DVDVideoSoft.YouTubeUploader;
using DVDVideoSoft.Controls;

namespace FreeYouTubeUploader
{
    /// <summary>
    /// FreeYouTubeUploader application class
    /// </summary>
    public partial class Main : DvsMain, IUploadProgressDetailsReceiver
    {
        #region Variables
        /// <summary>
        /// Synchrobject used to access from multiple threads</summary>
        private object syncRoot = new object();

        /// <summary>
        /// Sequence number
        /// </summary>
        private ulong sequenceNumber;

        /// <summary>
        /// Refresh pending flag
        /// </summary>
        private bool pendingRefresh = false;

        /// <summary>
        /// The uploader object
        /// </summary>
        private UploadWorker.UploadController uploader;

        /// <summary>
        /// FormProgress instance
        /// </summary>
        private FormProgress progressForm;

        /// <summary>
        /// OptionsForm instance
        /// </summary>
        private OptionsForm optionsForm;

        /// <summary>
        /// FormLogin instance
        /// </summary>
        private FormLogin loginForm;

        /// <summary>
        /// Process result form instance
        /// </summary>
        private ProcessResultForm processResultForm = null;

        /// <summary>
        /// Resource manager instance
        /// </summary>
        private ResourceManager resourceManager2 = null;

        /// <summary>
        /// Resource manager instance
        /// </summary>
        private ResourceManager resourceManager = null;

        /// <summary>
        /// Selected position in the list
        /// </summary>
        private int selectedIndex = 0;

        /// <summary>
        /// The result of videos uploading
        /// </summary>
        private List<UploadResultInfo> uploadResults = null;

        /// <summary>
        /// The files to upload
        /// </summary>
        private List<UploadInfo> pendingUploads;

        /// <summary>
        /// List with accounts.
        /// </summary>
        private List<YoutubeLoginData> loginAccounts = null;

        /// <summary>
        /// List with extended accounts, i.e. accounts with Account Name and personl developer key
        /// </summary>
        private List<ExtendedYoutubeLoginData> extendedLoginAccounts = null;

        /// <summary>
        /// The "Remember Me" flag value
        /// </summary>
        private bool rememberMe = false;

        /// <summary>
        /// The username string for login with
        /// </summary>
        private string userName = null;

        /// <summary>
        /// The account name (mail) the user is logged in
        /// </summary>
        private string userChannelName = null;

        /// <summary>
        /// The password for the user is logged in with
        /// </summary>
        private string password = null;

        /// <summary>
        /// The password encryption string
        /// </summary>
        private string passwordEncryptionKey;

        /// <summary>
        /// The tooltip for the account combo box
        /// </summary>
        private System.Windows.Forms.ToolTip toolTip;

        /// <summary>
        /// The tooltip for combo with accounts, update descriptions and server/proxy selection
        /// </summary>
        private System.Windows.Forms.ToolTip hintToolTip;

        private string tagsHint;

        private ControlLayoutAdjuster layoutAdjuster;

        private HttpSafeFileNamesMgr fileNameManager;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ComboBox categoryBox;
        private System.Windows.Forms.TextBox tagsBox;
        private System.Windows.Forms.TextBox descriptionBox;
        private System.Windows.Forms.TextBox titleBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label themeValueLabel;
        private System.Windows.Forms.Label themeDetailLabel;
        private System.Windows.Forms.Button addFilesButton;
        private System.Windows.Forms.Button optionsButton;
        private System.Windows.Forms.Button uploadButton;
        private System.Windows.Forms.Button removeButton;
        private System.Windows.Forms.Button loginButton;
        private System.Windows.Forms.Timer secondaryTimer;
        private System.Windows.Forms.OpenFileDialog inputFileDialog;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox privacyBox;
        private System.Windows.Forms.ContextMenuStrip fileListMenu;
        private System.Windows.Forms.ToolStripMenuItem addFilesMenuItem;
        private System.Windows.Forms.ToolStripSeparator menuSeparator1;
        private System.Windows.Forms.ToolStripMenuItem removeMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearListMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportListMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importListMenuItem;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.Button moveUpButton;
        private System.Windows.Forms.Button moveDownButton;
        private System.Windows.Forms.ToolStripSeparator menuSeparator2;
        private DVDVideoSoft.Controls.SkinListView fileListView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ToolStripMenuItem selectAllMenuItem;
        private System.Windows.Forms.Timer pollTimer;
        private System.Windows.Forms.ToolStripMenuItem noOpMenuItem;
        private System.Windows.Forms.ToolStripMenuItem restartMenuItem;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox addCommentsBox;
        private System.Windows.Forms.ComboBox commentRatingBox;
        private System.Windows.Forms.Label label7;

        /// <summary>
        /// Value names in the program's registry key
        /// </summary>
        private enum RegistryKeys { RememberMe, UserChannelName }
        #endregion

        #region Methods
        #region Public interface
        /// <summary>
        /// Creates the window, initializes the application and the dependent forms
        /// </summary>
        public Main()
        {
            InitializeComponent();
            Init(true);
            layoutAdjuster = new ControlLayoutAdjuster();
            resourceManager = new ResourceManager("FreeYouTubeUploader.StringResources", typeof(Main).Assembly);
            InitializeComponents();
        }

        /// <summary>
        /// The program's page, as the error report links to it
        /// </summary>
        public static string GetProgramPageUrlSubstring()
        {
            return Defs.AppName.ToLowerInvariant();
        }

        /// <summary>
        /// Class destructor
        /// </summary>
        ~Main()
        {
            // The finalizer passes false, so managed members such as components are not touched.
            // Only the base cleanup runs.
            Dispose(false);
        }

        /// <summary>
        /// Realizes IDispose pattern 1 of 2
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // Suppress finalization
            GC.SuppressFinalize(this);
            // Call Dispose(bool)
            Dispose(true);
        }

        /// <summary>
        /// Realizes IDispose pattern 2 of 2
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Managed members are released, and files renamed back, only on an explicit Dispose
            // call, never from the finalizer.
            if (disposing)
            {
                // Dispose IDisposable members
                if (components != null)
                {
                    // The files are renamed back only when components exists, right after it is
                    // disposed.
                    components.Dispose();
                    // Renaming files back
                    fileNameManager.renameFilesBack(false);
                }
            }

            // The base class cleanup runs on both paths, after this class's own members.
            base.Dispose(disposing);
        }

        /// <summary>
        /// App initialization
        /// </summary>
        /// <param name="configurationRequired">The application expects to have some configuration.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Init(bool configurationRequired, bool needToCreateDirs = true)
        {
            if (Log.IsTraceEnabled)
                Log.Trace("Initializing application");

            base.Init(configurationRequired, needToCreateDirs);

            // The key is taken from the assembly name, so a value stored under Password by
            // CheckUserLogin can be read back only while that name stays the same. It must be set
            // before LoadSavedLogin, which uses it.
            passwordEncryptionKey = GetType().Assembly.GetName().Name.ToString();

            // Defaults are registered before InitProperties reads the user's preferences.
            SaveDefaultSettings(); // register default config values

            LoadSavedLogin();

            // Load user's preferences from the registry
            InitProperties();

            // Dispose and OnUploadFinished call fileNameManager, so both depend on Init having
            // run.
            fileNameManager = new HttpSafeFileNamesMgr(Programs.GetRegKey(Id));

            // A failure to load either account list is only logged, and the list may stay null.
            // CheckUserLogin creates the lists when they are null.
            try
            {
                LoadLogins();
            }
            catch (Exception e)
            {
                if (Log.IsErrorEnabled)
                    Log.Error("Failed to load youtube accounts list: " + e.ToString());
            }

            try
            {
                LoadExtendedLogins();
            }
            catch (Exception e)
            {
                if (Log.IsErrorEnabled)
                    Log.Error("Failed to load extended youtube accounts list: " + e.ToString());
            }

            if (Log.IsTraceEnabled)
                Log.Trace("Application initialized");
        }

        /// <summary>
        /// Initializes the passed values
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void InitProperties()
        {
            base.InitProperties();

            // Force set current culture
            try
            {
                // Any failure to parse or apply the stored culture is ignored, and startup
                // continues.
                GetProvider().Set(Defs.PN.CurrentCulture.ToString(), ParseIntText(propman[Defs.PN.CurrentCulture.ToString()]));
            }
            catch { };
        }

        /// <summary>
        /// Registers the default config values
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SaveDefaultSettings()
        {
            IPropsSaveToHelper hlp = GetPropsSaver();

            // Additional options
            hlp.AddStorableValue(Defs.PN.UseProxy.ToString(), 0);
            // Proxy defaults: proxy off, empty address and credentials, port 0.
            hlp.AddStorableValue(Defs.PN.ProxyPassword.ToString(), "");
            hlp.AddStorableValue(Defs.PN.ProxyAddress.ToString(), "");
            hlp.AddStorableValue(Defs.PN.ProxyPort.ToString(), 0);
            hlp.AddStorableValue(Defs.PN.ProxyUserName.ToString(), "");

            // The application behaviour
            hlp.AddStorableValue(Defs.PN.ShutDown.ToString(), false);

            hlp.AddStorableValue(Defs.PN.CurrentCulture.ToString(), LocaleUtils.DefaultLocaleName);
            hlp.AddStorableValue(Defs.PN.CurrentTheme.ToString(), DefaultThemeId);
            hlp.AddStorableValue(Uploader.RequestFactoryTimeout_PN, 100000);
        }

        /// <summary>
        /// Loads youtube account data from the registry
        /// </summary>
        /// <returns>True, if the login data has been loaded correctly; otherwise, false.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool LoadSavedLogin()
        {
            // This method opens the registry but does not close it. CheckUserLogin closes it in
            // its finally block.
            if (!registry.Open(true))
                return false;

            // Remember me flag
            rememberMe = registry.GetValue(RegistryKeys.RememberMe.ToString(), -1) != 0;

            if (rememberMe)
            {
                // User name
                userName = registry.GetValue(Defs.PN.UserName.ToString(), "");

                userChannelName = registry.GetValue(RegistryKeys.UserChannelName.ToString(), "");

                // Password
                password = registry.GetValue(Defs.PN.Password.ToString(), "");
                // An empty stored value is left as "" and not passed to ecdc.make. CheckUserLogin
                // writes "" when rememberMe is off.
                if (!String.IsNullOrEmpty(password))
                    password = ecdc.make(password, passwordEncryptionKey, false);
            }
            return true;
        }

        /// <summary>
        /// Upload finished event
        /// </summary>
        /// <param name="e">Event arguments</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnUploadFinished(EventArgs e)
        {
            // Renaming the files back after the progress form closes restores the names that
            // fileNameManager changed for the upload.
            progressForm.HideAndClear();
            // Renaming files back
            fileNameManager.renameFilesBack(false);
        }
        #endregion

        /// <summary>
        /// Run uploading job
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RunUpload()
        {
            Log.Debug("Preparing to upload");

            // Prepare uploading list
            pendingUploads.Clear();
            // The list is rebuilt from the view on every run, so upload order follows the
            // on-screen order. Each item's Tag must hold an UploadInfo, or the cast throws.
            for (int i = 0; i < fileListView.Items.Count; i++)
                pendingUploads.Add((UploadInfo)fileListView.Items[i].Tag);

            // Results from any earlier run are cleared, so uploadResults reflects only this task.
            uploadResults.Clear();

            progressForm.SetPosition(false, System.Windows.Forms.FormStartPosition.CenterParent, 0, 0);
            progressForm.ShowProgressInCaption = false;
            progressForm.ShowProgressDetails = true;
            progressForm.SetCaptionBase(GetUploadingText(), true);
            progressForm.UpdateProgressDetails("", null);

            bool bUseProxy = false;
            string strAddress = "";
            int nPort = 80;
            string strUserName = "";
            string strUserPassword = "";

            // If LoadProxyOptions throws, the values above are kept: no proxy, empty strings and
            // port 80. The upload still goes ahead.
            try
            {
                // setting proxy server parameters
                ProxyOptions proxy = LoadProxyOptions();
                strAddress = proxy.m_strAddress;
                nPort = proxy.m_nPort;
                strUserName = proxy.m_strUser;
                strUserPassword = proxy.m_strPw;

                // The proxy is used only when UseProxy equals 2 and strAddress is not empty. The
                // registered default of 0, or any other value, leaves it off.
                bUseProxy = (GetProvider().Get<int>(Defs.PN.UseProxy.ToString(), 0) == 2) && (! String.IsNullOrEmpty(strAddress));
            }
            catch (Exception e)
            {
                Log.Error("Failed to create UploadTask object " + e.Message);
            }

            // Perform uploading
            UploadTask up_task = new UploadTask(pendingUploads, uploadResults, userName, userChannelName, password,
                bUseProxy, strAddress, nPort, strUserName, strUserPassword);

            // Two or more items get the detailed progress view. One item, or none, gets the simple
            // view.
            if (up_task.Items.Count > 1)
                progressForm.DisplayMode = ProgressDisplayMode.ProgressDetailed;
            else
                progressForm.DisplayMode = ProgressDisplayMode.ProgressSimple;

            // A failure to start the task is only logged. The progress form is still shown below.
            try
            {
                // The progress form is handed to the task here and shown afterwards through
                // ShowProgressForm.
                RunUploadTask(uploader, progressForm, this, up_task);
            }
            catch (Exception e)
            {
                Log.Error("Failed to run UploadTask object " + e.Message);
            }

            // Showing progress dialog
            progressForm.ShowProgressForm(null, false);

            Log.Debug("Upload result");
        }
		#endregion

        #region Callback functions
		/// <summary>
		/// Performs user authorization
		/// </summary>
		/// <returns>True, if login succeeded, otherwise false</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckUserLogin()
        {
            // Load Login Credentials from registry
            if (this.LoadSavedLogin() == false)
            {
                // LoadSavedLogin returns false only when the registry fails to open. Here the open
                // is retried once. If it fails again, the method returns before the try, so Close
                // is not called.
                if (!registry.Open(true))
                {
                    return false;
                }
            }

            try
            {
                // The dialog can change rememberMe and the login values through ref. On cancel the
                // method returns false, and the finally block still closes the registry.
                if (FormLogin.DoDialog(loginAccounts, extendedLoginAccounts, ref rememberMe, ref userName, ref userChannelName, ref password, this, false) == DialogResult.OK)
                {
                    if (null == loginAccounts)
                        loginAccounts = new List<YoutubeLoginData>();
                    // Both lists are replaced with the dialog's static lists. If a dialog list is
                    // null, the local list is left empty rather than keeping its old entries.
                    loginAccounts.Clear();
                    if (FormLogin.YoutubeAccounts != null)
                    {
                        foreach (YoutubeLoginData x in FormLogin.YoutubeAccounts)
                            loginAccounts.Add( x );
                    }

                    if (null == extendedLoginAccounts)
                        extendedLoginAccounts = new List<ExtendedYoutubeLoginData>();
                    extendedLoginAccounts.Clear();
                    if (FormLogin.ExtendedYoutubeAccounts != null)
                    {
                        foreach (ExtendedYoutubeLoginData x in FormLogin.ExtendedYoutubeAccounts)
                            extendedLoginAccounts.Add( x );
                    }

                    // storing youtube accounts list
                    try
                    {
                        // Each save has its own try, so a failure in one list does not stop the
                        // other from being saved or the registry values from being written.
                        SaveAllLogins();
                    }
                    catch (Exception e)
                    {
                        if (Log.IsErrorEnabled)
                            Log.Error("Failed to save youtube accounts lists" + e.ToString());
                    }

                    // storing extended youtube accounts list
                    try
                    {
                        SaveAllExtendedLogins();
                    }
                    catch (Exception e)
                    {
                        if (Log.IsErrorEnabled)
                            Log.Error("Failed to save MPS and Flex server lists" + e.ToString());
                    }


                    // Saving user information to registry
                    registry.SetValue(RegistryKeys.RememberMe.ToString(), rememberMe);
                    // When rememberMe is on, the value is stored through ecdc.make with true.
                    // LoadSavedLogin reverses this with false and the same key.
                    if (rememberMe)
                    {
                        // Save encrypted password to the registry
                        registry.SetValue(Defs.PN.Password.ToString(), ecdc.make(password, passwordEncryptionKey, true));
                        // user name
                        registry.SetValue(Defs.PN.UserName.ToString(), userName);
                        // account
                        registry.SetValue(RegistryKeys.UserChannelName.ToString(), userChannelName);
                    }
                    else
                    {
                        // remove data from the registry
                        registry.SetValue(Defs.PN.UserName.ToString(), "");
                        // Blanking the stored values keeps LoadSavedLogin from restoring them if
                        // the flag is later read as set.
                        registry.SetValue(Defs.PN.Password.ToString(), "");
                        registry.SetValue(RegistryKeys.UserChannelName.ToString(), "");
                }
                }
                else
                    return false;
            }
            finally
            {
                // Closing here covers the successful path, the cancel path and any exception from
                // the dialog or the registry writes.
                registry.Close();
            }
            return true;
        }

        /// <summary>
        /// Stops the upload worker
        /// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void StopUploadWorker()
        {
            // Stopping is delegated to StopUploadTask with the single uploader instance.
            StopUploadTask(uploader);
        }
        #endregion
    }
}
