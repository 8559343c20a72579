// Stand-in for the framework the program was written against: dialog texts and a helper that places controls.
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace DVDVideoSoft.DialogForms
{
    internal static class Texts
    {
        private static readonly ResourceManager rm =
            new ResourceManager("DVDVideoSoft.DialogForms.DialogTexts", typeof(Texts).Assembly);

        // Read in the current UI culture, so a form that re-reads its texts follows a language switch.
        public static string Get(string key) { return rm.GetString(key) ?? key; }
    }

    internal static class Ui
    {
        public static T Add<T>(Control parent, string name, int x, int y, int w, int h) where T : Control, new()
        {
            T c = new T { Name = name, Bounds = new Rectangle(x, y, w, h) };
            parent.Controls.Add(c);
            return c;
        }
    }
}
