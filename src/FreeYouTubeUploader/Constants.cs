/*
 * Looks up the message text for an upload result, kept in two static tables (plain and localized)
 * that the static constructor creates.
 */
using System.Collections.Generic;

using AlnoZa.Utils.WebRelatedTypes;

namespace FreeYouTubeUploader
{
    public partial class Constants
    {
        private static Dictionary<UploadResult, string> m_dicUploaderErrors;
        private static Dictionary<UploadResult, string> m_dicUploaderLocalizedErrors;

        static Constants()
        {
            m_dicUploaderErrors = new Dictionary<UploadResult, string>();
            m_dicUploaderLocalizedErrors = new Dictionary<UploadResult, string>();
            // Runs only after both dictionaries exist, so the code it calls can fill them.
            static_Constants();
        }

        public static string TranslateUploaderError(UploadResult error, bool localized)
        {
            Dictionary<UploadResult, string> dic;

            if (localized)
                dic = m_dicUploaderLocalizedErrors;
            else
                dic = m_dicUploaderErrors;

            // A result with no entry gives an empty string instead of throwing
            // KeyNotFoundException.
            if (dic.ContainsKey(error))
                return dic[error];

            return string.Empty;
        }

        public Constants()
        {
        }
    }
}
