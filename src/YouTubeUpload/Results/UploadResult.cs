/*
 * Carries the outcome of one upload as a title, a YTConstants.UploaderError value and a message,
 * each in a private field behind an unchecked getter and setter; nothing is set at construction,
 * so the strings start null and the error starts at its type's default.
 */
using AlnoZa.YouTubeUploader;

namespace YouTubeUpload.Results
{
    internal class UploadResult
    {
        private string description;
        private YTConstants.UploaderError error;
        private string additionalInfo;

        public string GetTitle()
        {
            return description;
        }

        public void SetTitle(string value)
        {
            description = value;
        }

        public YTConstants.UploaderError GetError()
        {
            return error;
        }

        public void SetError(YTConstants.UploaderError value)
        {
            error = value;
        }

        public string GetMessage()
        {
            return additionalInfo;
        }

        public void SetMessage(string value)
        {
            additionalInfo = value;
        }
    }
}
