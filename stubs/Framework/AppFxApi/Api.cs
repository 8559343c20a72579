// Stand-in for the framework the program was written against: settings, progress dialog
// contracts, names and exceptions shared by the program and the framework.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace DVDVideoSoft.AppFxApi
{
    public class Defs
    {
        public enum PN
        {
            AppTitleWithVersion, AvailableThemes, CheckUpdateResult, CurrentCulture, CurrentTheme, LogLevel,
            Logger, Password, ProxyAddress, ProxyPassword, ProxyPort, ProxyUserName, ShutDown, UseProxy,
            UserName, VersionStr
        }

        public static string AppName = "VideoUploader";
    }

    public delegate void VoidStringDelegate(string value);

    public interface ILocalizable
    {
        void SetCulture(string culture);
    }

    public interface IPropMan
    {
        string this[string name] { get; }
    }

    public interface IPropsSaveToHelper
    {
        void AddStorableValue(string name, object defaultValue);
    }

    /// <summary>
    /// Named settings. Values registered with AddStorableValue are read from and written to the
    /// store (the program's registry key) by the owner; all others live in memory only.
    /// </summary>
    public class PropsProvider : IPropsSaveToHelper, IPropMan
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private readonly Dictionary<string, object> storable = new Dictionary<string, object>();

        public void AddStorableValue(string name, object defaultValue)
        {
            storable[name] = defaultValue;
            if (!values.ContainsKey(name))
                values[name] = defaultValue;
        }

        public IDictionary<string, object> StorableDefaults { get { return storable; } }

        public void Set(string name, object value) { values[name] = value; }

        public T Get<T>(string name) { return Get(name, default(T)); }

        public T Get<T>(string name, T defaultValue)
        {
            object value;
            if (!values.TryGetValue(name, out value) || value == null)
                return defaultValue;
            if (value is T)
                return (T)value;
            try
            {
                return (T)Convert.ChangeType(value, typeof(T));
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        public string GetString(string name)
        {
            object value;
            return values.TryGetValue(name, out value) && value != null ? value.ToString() : "";
        }

        public string this[string name] { get { return values.ContainsKey(name) ? GetString(name) : null; } }
    }

    public enum ProgressColorKind { Current }

    public enum ProgressDisplayMode { ProgressSimple, ProgressDetailed }

    public class ProcessingString
    {
        public enum StringKind { InProgress }

        public ProcessingString(string text, Color color) { Text = text; Color = color; }

        public ProcessingString(StringKind kind) { Kind = kind; Text = "..."; Color = SystemColors.GrayText; }

        public string Text { get; private set; }
        public Color Color { get; private set; }
        public StringKind? Kind { get; private set; }
    }

    public interface IProgressDlg
    {
        bool Ready { get; }
        void SetProgress(int percent);
        void SetTotalProgress(int percent);
        void AddProcessString(ProcessingString line, bool replaceLast = false);
        void RemoveLastProcessString();
        Color GetColor(ProgressColorKind kind);
    }

    public interface IProgressDetailsReceiver
    {
        void UpdateProgressDetails(string details, object parameter);
    }

    /// <summary>Thrown after the user has already been told what went wrong.</summary>
    public class CaughtAndHandledException : Exception
    {
        public CaughtAndHandledException() { }
        public CaughtAndHandledException(string message) : base(message) { }
    }

    public class ModuleMissingException : Exception
    {
        public ModuleMissingException(string module) : base("Required module is missing: " + module) { Module = module; }
        public string Module { get; private set; }
    }

    public class FileAdditionException : Exception
    {
        public enum EErrorCode { kFileAlreadyExists, kInvalidName }

        public FileAdditionException(EErrorCode code) : base(code.ToString()) { ErrorCode = code; }

        public EErrorCode ErrorCode { get; private set; }
    }
}
