// Stand-in for the framework the program was written against: asks the update service for the
// latest version and tells the user.
using System;
using System.Net;
using System.Windows.Forms;
using DVDVideoSoft.Resources;
using DVDVideoSoft.Utils;

namespace DVDVideoSoft.AppFx
{
    public class UpdateChecker
    {
        private static readonly ILogWriter Log = Logger.GetLogger("UpdateChecker");

        private readonly string currentVersion;
        private readonly string caption;

        public UpdateChecker(string currentVersion, string caption)
        {
            this.currentVersion = currentVersion;
            this.caption = caption;
        }

        /// <summary>The text of the last check's outcome, null before the first check.</summary>
        public object Result { get; private set; }

        public void checkForUpdate()
        {
            string text;
            MessageBoxIcon icon = MessageBoxIcon.Information;
            try
            {
                string latest;
                using (WebClient client = new WebClient())
                    latest = client.DownloadString(DvsUrls.ServiceUrl + "latest-version").Trim();
                text = new Version(latest) > new Version(currentVersion)
                    ? string.Format(CommonData.UpdateAvailable, latest, currentVersion)
                    : string.Format(CommonData.UpToDate, currentVersion);
            }
            catch (Exception e) when (e is WebException || e is FormatException || e is ArgumentException || e is OverflowException)
            {
                Log.Error("Update check failed: " + e.GetFullInfo());
                text = CommonData.UpdateCheckFailed + " " + e.Message;
                icon = MessageBoxIcon.Warning;
            }
            Result = text;
            Log.Info(text);
            MessageBox.Show(text, caption, MessageBoxButtons.OK, icon);
        }
    }
}
