// Stand-in for the framework the program was written against: upload requests, results,
// progress data and login data.
using System.Collections.Generic;
using DVDVideoSoft.Utils.UploadTypes.YouTubePermissions;

namespace DVDVideoSoft.Utils.UploadTypes
{
    public enum UploadResult
    {
        Success, Cancelled, InvalidLogin, OutOfMemory, ExceedsLimits, NetworkError, WebError, UnknownMediaType,
        RetryNumberExceeded, BadRequest, MustCreateChannel, ValidationRequired, ValidationDeprecated,
        ValidationInvalidFormat, ValidationInvalidCharacter, ValidationTooLong, QuotaTooManyRecentCalls,
        QuotaTooManyEntries, AuthenticationInvalidToken, AuthenticationTokenExpired,
        ServiceDisabledInMaintenanceMode, ServiceSignupRequired
    }

    public class UploadInfo
    {
        public UploadInfo(string fileName, string title)
        {
            FileName = fileName;
            Title = title;
            Permissions = new List<IVideoPermission>();
        }

        public ulong Id { get; set; }
        public string FileName { get; set; }
        public string Title { get; set; }
        public string Desc { get; set; }
        public string Tags { get; set; }
        public int Category { get; set; }
        public int Duration { get; set; }
        public long FileSize { get; set; }
        public List<IVideoPermission> Permissions { get; set; }
    }

    public class UploadResultInfo
    {
        public ulong Id { get; set; }
        public string FileName { get; set; }
        public string URL { get; set; }
        public UploadResult Result { get; set; }
    }
}

namespace DVDVideoSoft.YouTubeUploader
{
    public class ProgressData
    {
        public ulong Id { get; set; }
        /// <summary>Percent of the file sent.</summary>
        public int Progress { get; set; }
        /// <summary>Bytes per second.</summary>
        public float Speed { get; set; }
        public int RemainingSeconds { get; set; }
    }

    public interface IUploadProgressDetailsReceiver
    {
        void UpdateProgressDetails(ProgressData data, object parameter);
    }

    public delegate void UpdateProgressDetailsHandler(ProgressData data, object parameter);

    public class YoutubeLoginData
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    public class ExtendedYoutubeLoginData
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string UserId { get; set; }
    }
}
