using System.Drawing;

namespace FreeYouTubeUploader.Properties
{
    internal static class Resources
    {
        /// <summary>
        /// The window icon (a blank placeholder).
        /// </summary>
        internal static Icon FormIcon
        {
            get { return new Icon(typeof(Resources).Assembly.GetManifestResourceStream("FormIcon.ico")); }
        }
    }
}
