/*
 * Turns an upload outcome code into a message for the user. Some codes read shared text properties
 * from CommonData, others return fixed English strings, and any code without a case gives null.
 */
using System;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.Utils.UploadTypes;
using DVDVideoSoft.Resources;
using System.Runtime.CompilerServices;

namespace UploadHelpers
{
    public class UploadHelper
    {
        /// <summary>
        /// Each listed code returns its message straight from its own case. Callers must check for
        /// null, because any UploadResult value not named below falls through to the default.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String UploadResultToString(UploadResult value)
        {
            switch (value)
            {
                case UploadResult.InvalidLogin:
                    return CommonData.InvalidLoginPassword;

                // An out-of-memory outcome is shown to the user as a file-too-large message, not
                // as a memory error.
                case UploadResult.OutOfMemory:
                    return CommonData.FileTooLarge;

                case UploadResult.ExceedsLimits:
                    return CommonData.VideoFileSizeExceedsLimits;

                // Both network and web failures share one connection-error message, so the
                // returned text cannot tell them apart.
                case UploadResult.NetworkError:
                case UploadResult.WebError:
                    return CommonData.ConnectionError;

                case UploadResult.Cancelled:
                    return CommonData.Cancelled;

                case UploadResult.UnknownMediaType:
                    return CommonData.UnsupportedFileFormat;

                // From here down the messages are string literals written into the code, not
                // CommonData lookups, so they do not come from the shared resource set.
                case UploadResult.RetryNumberExceeded:
                    return @"The number of upload attempts exceeded the limit";

                case UploadResult.BadRequest:
                    return @"Unexpected error. Please contact support for more help.";

                // This text reads like the ServiceSignupRequired text. An exact string comparison
                // still sees them as different, since only that one ends with a period.
                case UploadResult.MustCreateChannel:
                    return @"The account has no YouTube channel";

                case UploadResult.ValidationRequired:
                    return @"Required field is missing";

                case UploadResult.ValidationDeprecated:
                    return @"You've used a parameter that is deprecated. To get the full list of deprecated parameters check";

                case UploadResult.ValidationInvalidFormat:
                    return @"The video has invalid format";

                case UploadResult.ValidationInvalidCharacter:
                    return @"The video parameter has invalid characters";

                case UploadResult.ValidationTooLong:
                    return @"The video parameter is too long";

                case UploadResult.QuotaTooManyRecentCalls:
                    return @"You've exceeded the limit of API calls. Wait and retry later.";

                case UploadResult.QuotaTooManyEntries:
                    return @"You've exceeded the quota of uploaded videos";

                case UploadResult.AuthenticationInvalidToken:
                    return @"The OAuth token is invalid or no longer valid";

                case UploadResult.AuthenticationTokenExpired:
                    return @"The OAuth token has expired";

                case UploadResult.ServiceDisabledInMaintenanceMode:
                    return @"YouTube service is unavailable due to maintenance or system error. Please accept our apologies and check back soon.";

                case UploadResult.ServiceSignupRequired:
                    return @"The account has no YouTube channel.";

                // Null here means no message is known for the code.
                default:
                    return null;
            }
        }
    }
}
