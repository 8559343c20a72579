// Stand-in for the framework the program was written against: the themed file list.
using System.Drawing;
using System.Windows.Forms;

namespace DVDVideoSoft.Controls
{
    public class SkinListView : ListView
    {
        private bool drawBackground;
        private Image background;

        // The background image is painted only while this is true.
        public bool DrawBackgroundImage
        {
            get { return drawBackground; }
            set { drawBackground = value; base.BackgroundImage = value ? background : null; }
        }

        public override Image BackgroundImage
        {
            get { return background; }
            set { background = value; base.BackgroundImage = drawBackground ? value : null; }
        }

        public void Refresh(bool invalidateChildren)
        {
            Invalidate(invalidateChildren);
            Update();
        }
    }
}
