using System.Resources;

namespace FreeYouTubeUploader
{
    /// <summary>
    /// The program's own strings (StringResources.resx and its cultures). Each property reads its
    /// entry for the current UI culture. The video category names are entries too, keyed by their
    /// English name; Main looks them up through a ResourceManager of the same manifest name.
    /// </summary>
    internal class StringResources
    {
        internal static readonly ResourceManager ResourceManager =
            new ResourceManager("FreeYouTubeUploader.StringResources", typeof(StringResources).Assembly);

        internal static string VideoPrivacyPublicDescription => ResourceManager.GetString("VideoPrivacyPublicDescription");

        internal static string VideoPrivacyUnlistedDescription => ResourceManager.GetString("VideoPrivacyUnlistedDescription");

        internal static string VideoPrivacyPrivateDescription => ResourceManager.GetString("VideoPrivacyPrivateDescription");

        internal static string PleaseAllow => ResourceManager.GetString("PleaseAllow");

        internal static string StringFileNameError => ResourceManager.GetString("StringFileNameError");

        internal static string IsAlreadyInTheList => ResourceManager.GetString("IsAlreadyInTheList");

        internal static string SomeCharactersAreNotAllowed => ResourceManager.GetString("SomeCharactersAreNotAllowed");

        internal static string SendingFiles => ResourceManager.GetString("SendingFiles");
    }
}
