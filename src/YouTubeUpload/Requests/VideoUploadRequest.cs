/*
 * Holds the state of one video upload: title, file path, description, keywords, progress, uploaded
 * flag and retry count. Each value sits in one private field behind a getter and setter pair that
 * does no checking. The constructor fills in starting values, and ToString returns the title, so
 * the object shows as its title wherever it is turned into a string.
 */
namespace YouTubeUpload.Requests
{
    internal class VideoUploadRequest
    {
        private string message;
        private string videoName;
        private string ownerAcoount;
        private string thumbNailsUrl;
        private int thumbNailIndex;
        private bool videoInPlay;
        private int videoDuration;

        /// <summary>
        /// Keywords start as the same string as the file path, and the description starts empty;
        /// the uploaded flag is set to false, while progress and retry count keep the int default
        /// of 0.
        /// </summary>
        public VideoUploadRequest(string aMessage, string aVideoName)
        {
            SetTitle(aMessage);
            SetFilePath(aVideoName);
            SetDescription("");
            SetKeywords(aVideoName);
            SetIsUploaded(false);
        }

        public override string ToString()
        {
            return GetTitle();
        }

        public string GetTitle()
        {
            return message;
        }

        public void SetTitle(string value)
        {
            message = value;
        }

        public string GetFilePath()
        {
            return videoName;
        }

        public void SetFilePath(string value)
        {
            videoName = value;
        }

        public string GetDescription()
        {
            return ownerAcoount;
        }

        public void SetDescription(string value)
        {
            ownerAcoount = value;
        }

        public string GetKeywords()
        {
            return thumbNailsUrl;
        }

        public void SetKeywords(string value)
        {
            thumbNailsUrl = value;
        }

        public int GetProgress()
        {
            return thumbNailIndex;
        }

        public void SetProgress(int value)
        {
            thumbNailIndex = value;
        }

        public bool GetIsUploaded()
        {
            return videoInPlay;
        }

        public void SetIsUploaded(bool value)
        {
            videoInPlay = value;
        }

        public int GetRetryCount()
        {
            return videoDuration;
        }

        public void SetRetryCount(int value)
        {
            videoDuration = value;
        }
    }
}
