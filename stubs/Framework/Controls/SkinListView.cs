// Stand-in for the framework the program was written against: the themed file list.
using System.Windows.Forms;

namespace DVDVideoSoft.Controls
{
    public class SkinListView : ListView
    {
        /// <summary>Whether the theme's background image is drawn (themes here carry none).</summary>
        public bool DrawBackgroundImage { get; set; }

        public void Refresh(bool invalidateChildren)
        {
            Invalidate(invalidateChildren);
            Update();
        }
    }
}
