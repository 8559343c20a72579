// Stand-in for the framework the program was written against: the framework's common texts
// (CommonData.resx, German in CommonData.de.resx), in the current UI culture.
using System.Globalization;
using System.Resources;

namespace DVDVideoSoft.Resources
{
    public static class CommonData
    {
        internal static readonly ResourceManager ResourceManager = new ResourceManager("DVDVideoSoft.Resources.CommonData", typeof(CommonData).Assembly);

        private static string Get(string name) { return ResourceManager.GetString(name, CultureInfo.CurrentUICulture); }

        public static string InvalidLoginPassword { get { return Get("InvalidLoginPassword"); } }
        public static string FileTooLarge { get { return Get("FileTooLarge"); } }
        public static string VideoFileSizeExceedsLimits { get { return Get("VideoFileSizeExceedsLimits"); } }
        public static string ConnectionError { get { return Get("ConnectionError"); } }
        public static string Cancelled { get { return Get("Cancelled"); } }
        public static string UnsupportedFileFormat { get { return Get("UnsupportedFileFormat"); } }
        public static string FileListTipTitle { get { return Get("FileListTipTitle"); } }
        public static string FileListTipDragAndDrop { get { return Get("FileListTipDragAndDrop"); } }
        public static string FileListTipAddButton { get { return Get("FileListTipAddButton"); } }
        public static string Hint { get { return Get("Hint"); } }
        public static string FilesWereNotAdded { get { return Get("FilesWereNotAdded"); } }
        public static string Uploading { get { return Get("Uploading"); } }
        public static string TagLengthCannotBe { get { return Get("TagLengthCannotBe"); } }
        public static string ATagCannotContain { get { return Get("ATagCannotContain"); } }
        public static string WrongTag { get { return Get("WrongTag"); } }
        public static string TagCreationHints { get { return Get("TagCreationHints"); } }
        public static string FilesNotOpened { get { return Get("FilesNotOpened"); } }
        public static string Warning { get { return Get("Warning"); } }
        public static string NoProxy { get { return Get("NoProxy"); } }
        public static string SystemProxy { get { return Get("SystemProxy"); } }
        public static string ManualProxy { get { return Get("ManualProxy"); } }
        public static string VideoFiles { get { return Get("VideoFiles"); } }
        public static string AllFiles { get { return Get("AllFiles"); } }
        public static string UpdateAvailable { get { return Get("UpdateAvailable"); } }
        public static string UpToDate { get { return Get("UpToDate"); } }
        public static string UpdateCheckFailed { get { return Get("UpdateCheckFailed"); } }
    }
}
