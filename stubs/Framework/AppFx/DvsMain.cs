// Stand-in for the framework the program was written against: the base of the program's main
// window (settings, registry key, themes, culture, update check, restart, help).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Resources;
using DVDVideoSoft.Utils;

namespace DVDVideoSoft.AppFx
{
    public class DvsMain : LocalizableForm
    {
        protected static ILogWriter Log = Logger.GetLogger("Main");
        protected static string CurrentTheme_RN = Defs.PN.CurrentTheme.ToString();
        protected static string DefaultThemeId = "Standard";

        private readonly PropsProvider provider = new PropsProvider();

        protected LocalizationManager locMgr;
        protected IPropMan propman;
        protected string Id;
        protected string appRegKey;
        protected string versionStr;
        protected string currentTheme;
        protected DateTime expireDate;
        protected bool m_bShowOfferScreen;
        protected Regedit registry;
        protected List<string> availableThemes;
        protected ThemeLoader themeLoader;
        protected UpdateChecker updateChecker;
        protected string FormTitle;

        public DvsMain()
        {
            propman = provider;
            FormClosing += OnFormClosing;
        }

        /// <summary>
        /// Sets up the program's key, version, themes, update checker and culture manager, then
        /// checks the prerequisites (their exception propagates). Stored settings are read by
        /// InitProperties, which the program calls once its defaults are registered.
        /// </summary>
        public virtual void Init(bool configurationRequired, bool needToCreateDirs = true)
        {
            Id = Defs.AppName;
            appRegKey = Programs.GetRegKey(Id);
            registry = new Regedit(Regedit.HKEY.HKEY_CURRENT_USER, appRegKey, true);
            if (configurationRequired && registry.Open(true))
                registry.Close();
            if (needToCreateDirs)
                Directory.CreateDirectory(FileUtils.GetDvsPath(FileUtils.DvsFolderType.AppData, Defs.AppName));
            versionStr = GetType().Assembly.GetName().Version.ToString();
            FormTitle = Defs.AppName;
            availableThemes = ThemeLoader.GetAvailableThemes();
            themeLoader = new ThemeLoader();
            updateChecker = new UpdateChecker(versionStr, FormTitle);
            locMgr = new LocalizationManager(registry);
            locMgr.Add(this);
            if (Log.IsInfoEnabled)
                Log.Info("Starting " + GetAppTitleWithVersion() + ", themes: " + string.Join(", ", availableThemes));
            CheckForPrerequisites();
        }

        /// <summary>Loads every storable setting from the program's key, as the type of its default.</summary>
        protected virtual void InitProperties()
        {
            foreach (KeyValuePair<string, object> setting in provider.StorableDefaults)
            {
                string stored = registry.GetValue(setting.Key, (string)null);
                if (stored == null)
                    continue;
                try
                {
                    provider.Set(setting.Key, setting.Value == null ? stored
                        : Convert.ChangeType(stored, setting.Value.GetType(), CultureInfo.InvariantCulture));
                }
                catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
                {
                    Log.Error("Stored value of " + setting.Key + " can't be read: " + stored);
                }
            }
        }

        /// <summary>Writes the storable settings back, and the log level to the logger's key (applied at once).</summary>
        protected virtual void WriteProviderValues()
        {
            foreach (KeyValuePair<string, object> setting in provider.StorableDefaults)
                registry.SetValue(setting.Key, Convert.ToString(provider.Get<object>(setting.Key), CultureInfo.InvariantCulture));
            if (propman[Defs.PN.LogLevel.ToString()] != null)
            {
                Logger.Level = provider.Get<int>(Defs.PN.LogLevel.ToString());
                new Regedit(Regedit.HKEY.HKEY_CURRENT_USER, Logger.RegKey, true).SetValue(Logger.LevelValueName, Logger.Level.ToString());
            }
        }

        protected virtual bool CheckForPrerequisites() { return true; }

        protected virtual string GetLocalizedString(string id) { return CommonData.ResourceManager.GetString(id) ?? ""; }

        protected virtual string GetAppTitleWithVersion() { return FormTitle + " " + versionStr; }

        protected virtual string GetInputFileFilter()
        {
            return CommonData.VideoFiles + "|*.mp4;*.m4v;*.avi;*.mov;*.mkv;*.wmv;*.flv;*.3gp;*.mpg;*.mpeg;*.webm;*.ogv|"
                + CommonData.AllFiles + "|*.*";
        }

        /// <summary>Closing keeps nothing from the provider: only what the program wrote is stored.</summary>
        protected virtual void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_bShowOfferScreen && Log.IsInfoEnabled)
                Log.Info("Offer screen skipped (not part of this stand-in)");
            registry.Close();
        }

        /// <summary>Applies the loaded theme's BackColor and ForeColor (no background images here).</summary>
        public virtual void SetTheme(bool createBackgrounds)
        {
            if (themeLoader == null)
                return;
            currentTheme = themeLoader.Name;
            BackColor = ThemeColor("BackColor");
            ForeColor = ThemeColor("ForeColor");
        }

        private Color ThemeColor(string name)
        {
            string value = themeLoader.GetProperty(name);
            return string.IsNullOrEmpty(value) ? Color.Empty : ColorTranslator.FromHtml(value);
        }

        public PropsProvider GetProvider() { return provider; }

        public IPropsSaveToHelper GetPropsSaver() { return provider; }

        /// <summary>Starts the program anew; closes this one when asked to.</summary>
        protected void Restart(bool closeThis)
        {
            string exe = GetType().Assembly.Location;
            ProcessStartInfo start = Type.GetType("Mono.Runtime") != null
                ? new ProcessStartInfo("mono", "\"" + exe + "\"")
                : new ProcessStartInfo(exe);
            start.UseShellExecute = false;
            Log.Info("Restarting: " + exe);
            Process.Start(start);
            if (closeThis)
                Close();
        }

        /// <summary>Records the installed version and place in the program's key.</summary>
        protected void RegistrProgram()
        {
            registry.SetValue("Version", versionStr);
            registry.SetValue("Path", Path.GetDirectoryName(GetType().Assembly.Location));
        }

        protected void OnHelpRequested() { FileUtils.ShellOpen(DvsUrls.HelpUrl); }
    }
}
