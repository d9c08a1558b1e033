using System.Drawing;
using System.Windows.Forms;

namespace ralralio {
    /// <summary>
    /// What DrawWindow paints: the window's size, its border widths and the border texture.
    /// </summary>
    internal class WindowPaintData {
        public Rectangle Bounds;
        public Padding BorderWidths;
        public Bitmap BorderTexture;
    }
}
