// Stand-in for the framework the program was written against: the log file.
using System;
using System.IO;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Utils;

namespace DVDVideoSoft.AppFx
{
    /// <summary>
    /// Writes to one log file in the program's AppData folder. Levels: 0 Off, 1 Error, 2 Warning,
    /// 3 Info, 4 Debug, 5 Trace; read from the registry (Logger key, LogLevel), default 5.
    /// </summary>
    public static class Logger
    {
        internal const string LevelValueName = "LogLevel";
        internal static readonly string RegKey = Programs.DVS_REG_ROOT + Defs.PN.Logger;

        private static readonly object sync = new object();

        internal static int Level = Regedit.ReadInt(false, RegKey, LevelValueName, 5);

        private static readonly string LogFilePath =
            Path.Combine(FileUtils.GetDvsPath(FileUtils.DvsFolderType.AppData, Defs.AppName), Defs.AppName + ".log");

        public static ILogWriter GetLogger(string name) { return new Writer(name); }

        private class Writer : ILogWriter
        {
            private readonly string name;

            public Writer(string name) { this.name = name; }

            public bool IsTraceEnabled { get { return Level >= 5; } }
            public bool IsDebugEnabled { get { return Level >= 4; } }
            public bool IsInfoEnabled { get { return Level >= 3; } }
            public bool IsErrorEnabled { get { return Level >= 1; } }

            public void Trace(string message) { Write(5, "TRACE", message); }
            public void Debug(string message) { Write(4, "DEBUG", message); }
            public void Info(string message) { Write(3, "INFO", message); }
            public void Error(string message) { Write(1, "ERROR", message); }

            private void Write(int level, string tag, string message)
            {
                if (Level < level)
                    return;
                string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + tag + " " + name + ": " + message + Environment.NewLine;
                lock (sync)
                {
                    try
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(LogFilePath));
                        File.AppendAllText(LogFilePath, line);
                    }
                    catch (IOException)
                    {
                        // A log line that can't be written must not stop the program.
                    }
                }
            }
        }
    }
}
