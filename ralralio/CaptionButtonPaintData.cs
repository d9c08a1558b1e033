using System.Drawing;

namespace ralralio {
    /// <summary>
    /// One caption button: where it goes, its optional background and its icon.
    /// </summary>
    internal class CaptionButtonPaintData {
        public Rectangle Bounds;
        public Bitmap ButtonTexture;
        public Bitmap IconTexture;
        public HitTest HitTest;
        public bool IsEnabled;
    }
}
