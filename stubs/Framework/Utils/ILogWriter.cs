// Stand-in for the framework the program was written against: the log writer contract.
namespace DVDVideoSoft.Utils
{
    public interface ILogWriter
    {
        bool IsTraceEnabled { get; }
        bool IsDebugEnabled { get; }
        bool IsInfoEnabled { get; }
        bool IsErrorEnabled { get; }
        void Trace(string message);
        void Debug(string message);
        void Info(string message);
        void Error(string message);
    }
}
