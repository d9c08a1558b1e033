using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ralralio {
    /// <summary>
    /// What DrawCaption paints. A class, so that DrawCaptionButtons can write ControlBoxBounds back
    /// for the next paint.
    /// </summary>
    internal class CaptionPaintData {
        public Rectangle Bounds;
        public Bitmap Texture;
        public Bitmap TitleGlyph;
        public Padding Padding;
        public bool DisplayCaptionButtons;
        public bool DisplayIcon;
        public Icon Icon;
        public Size IconSize;
        public IEnumerable<CaptionButtonPaintData> CaptionButtons;
        public Rectangle ControlBoxBounds;
        public bool DisplayTitle;
        public string Text;
        public Color TextColor;
        public HorizontalAlignment TextAlignment;
    }
}
