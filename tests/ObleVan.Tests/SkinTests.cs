/*
 * Tests the ralralio skin: WindowSkinRendererHelper.DrawWindow and DrawCaption, the Win32 struct
 * layout and position flags, and TrueForm's mouse handling. Textures are built from rectangles of
 * distinct colours, and single pixels of the drawn result show which region of the texture landed
 * where. ClickableForm reaches TrueForm's protected mouse handlers, so a press, move and release
 * sequence can exercise the close button, edge resizing and caption dragging without real input.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObleVan;
using ralralio;
using Xunit;

namespace ObleVan.Tests
{
    public class SkinTests : ProgramTest
    {
        static Bitmap Filled(int width, int height, Color color)
        {
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bitmap)) g.Clear(color);
            return bitmap;
        }

        static void Fill(Bitmap bitmap, Color color, int x, int y, int width, int height)
        {
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Brush brush = new SolidBrush(color))
                g.FillRectangle(brush, x, y, width, height);
        }

        [Fact]
        public void WindowEdgesAndCornersComeFromTheirPartOfTheTexture()
        {
            // Border widths 4 give 8 x 8 corners; each part of the texture has its own colour.
            Bitmap texture = Filled(40, 40, Color.Black);
            // Edges are 8 pixels thick and 24 long: left red, right green, top blue, bottom
            // yellow; the corners are cyan top left, magenta top right, orange bottom left and
            // purple bottom right.
            Fill(texture, Color.Red, 0, 8, 8, 24);
            Fill(texture, Color.Green, 32, 8, 8, 24);
            Fill(texture, Color.Blue, 8, 0, 24, 8);
            Fill(texture, Color.Yellow, 8, 32, 24, 8);
            Fill(texture, Color.Cyan, 0, 0, 8, 8);
            Fill(texture, Color.Magenta, 32, 0, 8, 8);
            Fill(texture, Color.Orange, 0, 32, 8, 8);
            Fill(texture, Color.Purple, 32, 32, 8, 8);
            Bitmap target = Filled(40, 40, Color.White);

            using (Graphics g = Graphics.FromImage(target))
                WindowSkinRendererHelper.DrawWindow(g, new WindowPaintData { Bounds = new Rectangle(0, 0, 40, 40), BorderWidths = new Padding(4), BorderTexture = texture });

            // Each sample lies inside the 4-pixel border band (x or y of 3 or 36) and within the
            // matching edge or corner.
            Assert.Equal(Color.Red.ToArgb(), target.GetPixel(3, 20).ToArgb());
            Assert.Equal(Color.Green.ToArgb(), target.GetPixel(36, 20).ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), target.GetPixel(20, 3).ToArgb());
            Assert.Equal(Color.Yellow.ToArgb(), target.GetPixel(20, 36).ToArgb());
            Assert.Equal(Color.Cyan.ToArgb(), target.GetPixel(3, 3).ToArgb());
            Assert.Equal(Color.Magenta.ToArgb(), target.GetPixel(36, 3).ToArgb());
            Assert.Equal(Color.Orange.ToArgb(), target.GetPixel(3, 36).ToArgb());
            Assert.Equal(Color.Purple.ToArgb(), target.GetPixel(36, 36).ToArgb());
            // The middle keeps the target's white, so DrawWindow paints only the border.
            Assert.Equal(Color.White.ToArgb(), target.GetPixel(20, 20).ToArgb());
        }

        [Fact]
        public void CaptionTextureStretchesItsMiddleAndKeepsTheFixedSliceWhenNarrow()
        {
            // 8-pixel borders, a stretch part, then the 302-pixel fixed slice.
            Bitmap texture = Filled(400, 10, Color.Green);
            Fill(texture, Color.Red, 0, 0, 8, 10);
            // Regions: red 0 to 8, green stretch 8 to 90, blue fixed slice 90 to 392, yellow 392
            // to 400.
            Fill(texture, Color.Blue, 90, 0, 302, 10);
            Fill(texture, Color.Yellow, 392, 0, 8, 10);

            foreach (int width in new[] { 500, 200 })
            {
                Bitmap target = Filled(width, 10, Color.White);
                using (Graphics g = Graphics.FromImage(target))
                    WindowSkinRendererHelper.DrawCaption(g, new CaptionPaintData { Bounds = new Rectangle(0, 0, width, 10), Texture = texture });

                Assert.Equal(Color.Red.ToArgb(), target.GetPixel(4, 5).ToArgb());
                Assert.Equal(Color.Yellow.ToArgb(), target.GetPixel(width - 4, 5).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), target.GetPixel(width - 20, 5).ToArgb());
                // At width 500 the stretch part spans 8 to 190 (500 - 8 - 302 - 8 = 182 pixels),
                // so x 20 is green and x 480 falls in the blue slice; at 200 there is no room for
                // the 318-pixel minimum, and the asserts require blue across the middle, so the
                // fixed slice is kept and the stretch part is dropped.
                Assert.Equal(width == 500 ? Color.Green.ToArgb() : Color.Blue.ToArgb(), target.GetPixel(20, 5).ToArgb());
            }
        }

        [Fact]
        public void CaptionButtonsPaintOnlyCloseWhenMinimizeAndMaximizeAreOff()
        {
            foreach (bool maximize in new[] { false, true })
            {
                CaptionPaintData paint = new CaptionPaintData
                {
                    Bounds = new Rectangle(0, 0, 120, 20),
                    DisplayCaptionButtons = true,
                    CaptionButtons = new[]
                    {
                        new CaptionButtonPaintData { Bounds = new Rectangle(30, 0, 30, 20), HitTest = HitTest.HTMINBUTTON, IconTexture = Filled(10, 10, Color.Red) },
                        new CaptionButtonPaintData { Bounds = new Rectangle(60, 0, 30, 20), HitTest = HitTest.HTMAXBUTTON, IconTexture = Filled(10, 10, Color.Green), IsEnabled = maximize },
                        new CaptionButtonPaintData { Bounds = new Rectangle(90, 0, 30, 20), HitTest = HitTest.HTCLOSE, IconTexture = Filled(10, 10, Color.Blue), IsEnabled = true },
                    }
                };
                Bitmap target = Filled(120, 20, Color.White);
                using (Graphics g = Graphics.FromImage(target))
                    WindowSkinRendererHelper.DrawCaption(g, paint);

                // Each sample lies in the middle of a button's 30-pixel slot, where its 10 by 10
                // icon is expected.
                Assert.Equal(maximize ? Color.Red.ToArgb() : Color.White.ToArgb(), target.GetPixel(45, 11).ToArgb());
                Assert.Equal(maximize ? Color.Green.ToArgb() : Color.White.ToArgb(), target.GetPixel(75, 11).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), target.GetPixel(105, 11).ToArgb());
                // DrawCaption writes ControlBoxBounds back into the same paint object; the
                // expected value is the same in both rounds.
                Assert.Equal(new Rectangle(0, 0, 90, 20), paint.ControlBoxBounds);
            }
        }

        [Fact]
        public void Win32LayoutsAndMasksAreTheNativeOnes()
        {
            // WM_NCCALCSIZE's block: three RECTs, then a pointer to the WINDOWPOS.
            Assert.Equal(3 * 16 + IntPtr.Size, Marshal.SizeOf(typeof(NCCALCSIZE_PARAMS)));

            // A WM_WINDOWPOSCHANGED that changed only the Z order changed no geometry; a resize did.
            WindowPositionFlags mask = WindowPositionFlags.SWP_AGG_NOGEOMETRYCHANGED;
            WindowPositionFlags zOrderOnly = WindowPositionFlags.SWP_NOSIZE | WindowPositionFlags.SWP_NOMOVE | WindowPositionFlags.SWP_NOCLIENTSIZE | WindowPositionFlags.SWP_NOCLIENTMOVE | WindowPositionFlags.SWP_NOACTIVATE;
            WindowPositionFlags resized = WindowPositionFlags.SWP_NOMOVE | WindowPositionFlags.SWP_NOZORDER | WindowPositionFlags.SWP_NOCLIENTMOVE;
            // The Z-order-only move carries every flag of the mask, while the resize lacks
            // SWP_NOSIZE and SWP_NOCLIENTSIZE, so its masked value differs.
            Assert.Equal(mask, zOrderOnly & mask);
            Assert.NotEqual(mask, resized & mask);
        }

        class ClickableForm : TrueForm
        {
            /// <summary>
            /// Down, move and up with the left button, in that order, at form coordinates; equal
            /// points make a plain click.
            /// </summary>
            public void Drag(Point from, Point to)
            {
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, from.X, from.Y, 0));
                OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, to.X, to.Y, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, to.X, to.Y, 0));
            }
        }

        [Fact]
        public void CloseButtonClosesTheForm()
        {
            ClickableForm form = new ClickableForm { Size = new Size(300, 200) };
            bool closed = false;
            form.FormClosed += (sender, e) => closed = true;
            form.Show();

            // A press and release at the same point, x 279 and y 15, on the close button of the
            // 300-pixel-wide form.
            form.Drag(new Point(300 - 8 - 13, 15), new Point(300 - 8 - 13, 15));

            Assert.True(closed);
        }

        [Fact]
        public void EdgesResizeOnlyASizableForm()
        {
            ClickableForm form = new ClickableForm { Size = new Size(300, 200) };
            form.Show();

            form.SkinScheme = WindowSkinScheme.Fixed;
            // A 40-pixel drag from the right edge at x 298; with the Fixed scheme the width stays
            // 300.
            form.Drag(new Point(298, 100), new Point(338, 100));
            Assert.Equal(300, form.Width);

            form.SkinScheme = WindowSkinScheme.Sizable;
            form.Drag(new Point(298, 100), new Point(338, 100));
            // The same drag under Sizable adds its 40 pixels to the width.
            Assert.Equal(340, form.Width);

            Point location = form.Location;
            // A drag in the caption moves the form by the same 10 and 20 pixels.
            form.Drag(new Point(100, 15), new Point(110, 35));
            Assert.Equal(new Point(location.X + 10, location.Y + 20), form.Location);
        }
    }
}
