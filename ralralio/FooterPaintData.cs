using System.Drawing;

namespace ralralio {
    /// <summary>
    /// What DrawFooter paints.
    /// </summary>
    internal class FooterPaintData {
        public Rectangle Bounds;
        public Bitmap Texture;
    }
}
