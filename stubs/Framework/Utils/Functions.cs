// Stand-in for the framework the program was written against: small helpers for text, files,
// locale, URLs, registry paths and the system proxy.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using DVDVideoSoft.AppFx;

namespace DVDVideoSoft.Utils
{
    public static class Functions
    {
        private const int MaxShownLength = 60;

        /// <summary>Shortens a long path for a message: its start, "...", and its end.</summary>
        public static string TruncateString(string text)
        {
            if (text.Length <= MaxShownLength)
                return text;
            return text.Substring(0, 20) + "..." + text.Substring(text.Length - (MaxShownLength - 23));
        }

        /// <summary>Powering the machine off is not rebuilt: the request is logged and printed only.</summary>
        public static void Shutdown(bool reboot, bool force)
        {
            string message = "Shutdown requested (reboot: " + reboot + ", force: " + force + "); not performed by this stand-in";
            Logger.GetLogger("Functions").Info(message);
            Console.WriteLine(message);
        }
    }

    public static class FormattingFunctions
    {
        public static bool IsFalseValue(string value)
        {
            switch (value.Trim().ToLowerInvariant())
            {
                case "false": case "0": case "no": case "off": return true;
                default: return false;
            }
        }

        public static int StrToIntDef(string value, int defaultValue)
        {
            int n;
            return int.TryParse(value, out n) ? n : defaultValue;
        }

        public static bool IsProxyNameValid(string name)
        {
            return !string.IsNullOrEmpty(name) && Uri.CheckHostName(name.Trim()) != UriHostNameType.Unknown;
        }
    }

    public static class FileUtils
    {
        public enum DvsFolderType { AppData }

        public static string GetDvsPath(DvsFolderType type, string appName)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), appName);
        }

        public static void OpenDirectory(string dir) { ShellOpen(dir); }

        /// <summary>Opens a folder or URL the way the desktop does (xdg-open off Windows: Mono's shell execute does not reach it).</summary>
        public static void ShellOpen(string target)
        {
            try
            {
                Process.Start(Path.DirectorySeparatorChar == '\\' ? new ProcessStartInfo(target) { UseShellExecute = true }
                    : new ProcessStartInfo("xdg-open", "\"" + target.Replace("\"", "\\\"") + "\"") { UseShellExecute = false });
            }
            catch (Win32Exception e)
            {
                Logger.GetLogger("FileUtils").Error("Can't open " + target + ": " + e.Message);
            }
        }
    }

    public static class LocaleUtils
    {
        public const string DefaultLocaleName = "en";

        /// <summary>
        /// Puts the current UI culture's two-letter name (the default one for the invariant
        /// culture) in the template's {0}. The flag and the number the callers pass (false, 0)
        /// select nothing here.
        /// </summary>
        public static string FormatDvsStringWithCultureName(string template, bool flag, int option)
        {
            CultureInfo culture = CultureInfo.CurrentUICulture;
            return string.Format(template, culture.Equals(CultureInfo.InvariantCulture) ? DefaultLocaleName : culture.TwoLetterISOLanguageName);
        }
    }

    /// <summary>Web addresses, all on the service named by VIDEO_SERVICE_URL.</summary>
    public static class DvsUrls
    {
        public static string ServiceUrl
        {
            get
            {
                string url = Environment.GetEnvironmentVariable("VIDEO_SERVICE_URL");
                url = string.IsNullOrEmpty(url) ? "http://localhost:8071/" : url;
                return url.EndsWith("/") ? url : url + "/";
            }
        }

        public static string CompanyRootUrlLangTemplate { get { return ServiceUrl + "{0}/"; } }

        public const string GuidesUrlPart = "guides/";

        public static string HelpUrl { get { return LocaleUtils.FormatDvsStringWithCultureName(CompanyRootUrlLangTemplate, false, 0) + "help"; } }
    }

    public static class Programs
    {
        public const string DVS_REG_ROOT = @"Software\AppFx\";

        public static string GetRegKey(string id) { return DVS_REG_ROOT + id; }
    }

    public static class SystemHelper
    {
        /// <summary>
        /// The proxy from http_proxy (or HTTP_PROXY): 0 with host "host:port" and the port; 1 with
        /// an empty host when none is set; 2 when the value can't be read.
        /// </summary>
        public static int GetProxySettings(out string host, out int port)
        {
            host = "";
            port = 0;
            string value = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY");
            if (string.IsNullOrEmpty(value))
                return 1;
            Uri uri;
            if (!Uri.TryCreate(value.Contains("://") ? value : "http://" + value, UriKind.Absolute, out uri))
                return 2;
            port = uri.Port;
            host = uri.Host + ":" + port;
            return 0;
        }
    }
}
