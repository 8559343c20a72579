// Stand-in for the framework the program was written against: the dialogs' images (blank placeholders).
using System.Drawing;

namespace DVDVideoSoft.DialogForms.Properties
{
    public static class Resources
    {
        public static readonly Bitmap Up = Blank(), Down = Blank();

        private static Bitmap Blank()
        {
            Bitmap b = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(b))
                g.Clear(Color.Transparent);
            return b;
        }
    }
}
