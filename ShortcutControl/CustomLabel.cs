/*
 * A label that draws its own one-pixel frame around its text. OnPaint picks one of two colour sets
 * from IsActive, strokes the four edges with pens, stamps single corner pixels through a reused
 * 1x1 bitmap, and then calls the base paint so the text lands over the frame.
 */
using System.Windows.Forms;
using System;
using System.ComponentModel.Design;
using System.Drawing;

namespace ShortcutControl
{
    public class CustomLabel : Label
    {
        private bool _active;
        /// <summary>
        /// Only stores the flag and triggers no repaint, so the other frame appears on the next
        /// paint, for example after the caller invalidates the control.
        /// </summary>
        public Boolean IsActive { 
            get {
                return _active;
            }
            set {
                _active = value;
            }
        }

        /// <summary>
        /// Edges stop short of the corners so that the pixels stamped afterwards shape them; for a
        /// 100x20 label the top edge runs from x 2 to 97 at y 0, and the sides run from y 1 to 19.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            // Both branches draw the same geometry and differ only in their colours.
            if (_active)
            {
                //focus!
                using (Pen pen = new Pen(ColorTranslator.FromHtml("#b7d9ed"), 1.0f)) g.DrawLine(pen, 1, Height - 1, Width - 2, Height - 1);
                using (Pen pen = new Pen(ColorTranslator.FromHtml("#3d7bad"), 1.0f)) g.DrawLine(pen, 2, 0, Width - 3, 0);
                using (Pen pen = new Pen(ColorTranslator.FromHtml("#b5cfe7"), 1.0f)) g.DrawLine(pen, 0, 1, 0, Height - 1);
                using (Pen pen = new Pen(ColorTranslator.FromHtml("#b5cfe7"), 1.0f)) g.DrawLine(pen, Width - 1, 1, Width - 1, Height - 1);

                // One 1x1 bitmap is recoloured with SetPixel between batches, and each
                // DrawImageUnscaled copies it onto a single pixel, so the corners are plotted
                // point by point.
                using (Bitmap bmp = new Bitmap(1, 1))
                {
                    bmp.SetPixel(0, 0, ColorTranslator.FromHtml("#5c93bc"));
                    g.DrawImageUnscaled(bmp, 1, 0);
                    g.DrawImageUnscaled(bmp, Width - 2, 0);
                    bmp.SetPixel(0, 0, ColorTranslator.FromHtml("#adc4d7"));
                    g.DrawImageUnscaled(bmp, 0, 0);
                    g.DrawImageUnscaled(bmp, Width - 1, 0);
                    bmp.SetPixel(0, 0, ColorTranslator.FromHtml("#c6deee"));
                    g.DrawImageUnscaled(bmp, 1, 1);
                    g.DrawImageUnscaled(bmp, Width - 2, 1);
                    g.DrawImageUnscaled(bmp, Width - 2, Height - 2);
                    g.DrawImageUnscaled(bmp, 1, Height - 2);
                    // This batch redraws (0,0) and (Width-1,0) after an earlier batch has painted
                    // them, so those top corners end up in this colour.
                    bmp.SetPixel(0, 0, ColorTranslator.FromHtml("#dae4ed"));
                    g.DrawImageUnscaled(bmp, 0, Height - 1);
                    g.DrawImageUnscaled(bmp, Width - 1, 0);
                    g.DrawImageUnscaled(bmp, Width - 1, Height - 1);
                    g.DrawImageUnscaled(bmp, 0, 0);
                    bmp.SetPixel(0, 0, ColorTranslator.FromHtml("#adc4d7"));
                }
            }
            else
            {
                //Not focused
                using (Pen pen = new Pen(ColorTranslator.FromHtml("#e3e9ef"), 1.0f)) g.DrawLine(pen, 1, Height - 1, Width - 2, Height - 1);
                using (Pen pen = new Pen(ColorTranslator.FromHtml("#abadb3"), 1.0f)) g.DrawLine(pen, 2, 0, Width - 3, 0);
                using (Pen pen = new Pen(ColorTranslator.FromHtml("#e2e3ea"), 1.0f)) g.DrawLine(pen, 0, 1, 0, Height - 1);
                using (Pen pen = new Pen(ColorTranslator.FromHtml("#dbdfe6"), 1.0f)) g.DrawLine(pen, Width - 1, 1, Width - 1, Height - 1);
                // The same corner pattern as the focused branch, drawn with the unfocused colours.
                using (Bitmap bmp = new Bitmap(1, 1))
                {
                    bmp.SetPixel(0, 0, ColorTranslator.FromHtml("#bbbdc2"));
                    g.DrawImageUnscaled(bmp, 1, 0);
                    g.DrawImageUnscaled(bmp, Width - 2, 0);
                    bmp.SetPixel(0, 0, ColorTranslator.FromHtml("#d6d7d9"));
                    g.DrawImageUnscaled(bmp, 0, 0);
                    g.DrawImageUnscaled(bmp, Width - 1, 0);
                    bmp.SetPixel(0, 0, ColorTranslator.FromHtml("#e9ecf0"));
                    g.DrawImageUnscaled(bmp, 1, 1);
                    g.DrawImageUnscaled(bmp, Width - 2, 1);
                    g.DrawImageUnscaled(bmp, Width - 2, Height - 2);
                    g.DrawImageUnscaled(bmp, 1, Height - 2);
                    bmp.SetPixel(0, 0, ColorTranslator.FromHtml("#ebebee"));
                    g.DrawImageUnscaled(bmp, 0, Height - 1);
                    g.DrawImageUnscaled(bmp, Width - 1, 0);
                    g.DrawImageUnscaled(bmp, Width - 1, Height - 1);
                    g.DrawImageUnscaled(bmp, 0, 0);
                    bmp.SetPixel(0, 0, ColorTranslator.FromHtml("#adc4d7"));
                }
            }
            // Called last so that the text and image the Label draws sit on top of the frame.
            base.OnPaint(e);
        }
    }
}
