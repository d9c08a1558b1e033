/*
 * Paints a skinned window frame, caption bar and footer onto a GDI+ Graphics by slicing texture
 * bitmaps and redrawing the pieces at the target size. Caption and footer textures are cut into a
 * left border, a stretched middle, an optional fixed-width piece and a right border, then composed
 * into a temporary bitmap the size of the target bounds. DrawCaption runs in three steps:
 * background, then icon and caption buttons, then the title text. The buttons step writes their
 * combined size to ControlBoxBounds, and the text step reads it. DrawWindow cuts BorderTexture
 * into four sides and four corners, and each piece is scaled into its own temporary bitmap before
 * it is drawn. Temporary bitmaps, icons and fonts are disposed after use; the caller keeps
 * ownership of the Graphics and of every texture.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ralralio
{
    internal static class WindowSkinRendererHelper 
    {
        /// <summary>
        /// Copies the pixels under extractedBounds into a new bitmap of exactly that size at 1:1
        /// scale, and the caller must dispose it. For example, bounds (90,0,284,20) give a 284x20
        /// bitmap whose pixel (0,0) is source pixel (90,0).
        /// </summary>
        private static Bitmap ExtractBitmap(Bitmap source, Rectangle extractedBounds)
        {
            Bitmap extractedBitmap = new Bitmap(extractedBounds.Width, extractedBounds.Height);
            using (Graphics g = Graphics.FromImage(extractedBitmap))
            {
                Rectangle dest = new Rectangle(0, 0, extractedBounds.Width, extractedBounds.Height);
                g.DrawImage(source, dest, extractedBounds, GraphicsUnit.Pixel);
            }
            return extractedBitmap;
        }
        /// <summary>
        /// Four-slice stretch: left border, stretched middle, a piece kept at
        /// unstrechedBitmapWidth, and right border. Example: a 400-wide source, border 8, fixed
        /// 302, and a 500-wide target. Target slices start at 0, 8, 190 and 492, with the middle
        /// 182 wide. Source slices start at 0, 8, 90 and 392, so an 82-pixel middle stretches to
        /// 182 and the fixed piece copies 1:1.
        /// </summary>
        private static Bitmap GetHorizontallyStretchedBitmap(Bitmap source, Rectangle targetBounds, int borderWidth, int unstrechedBitmapWidth)
        {
            Size originalSize = source.Size;

            // Slices are placed relative to this bitmap's origin, so only the size of targetBounds
            // matters here, not its position.
            Bitmap resizedBitmap = new Bitmap(targetBounds.Width, targetBounds.Height);

            using (Graphics g = Graphics.FromImage(resizedBitmap))
            {
                // Define areas and draw the stretchable part
                Rectangle target1 = new Rectangle(0, 0, borderWidth, targetBounds.Height);
                Rectangle target2 = new Rectangle(target1.Width, 0, targetBounds.Width - borderWidth * 2 - unstrechedBitmapWidth, targetBounds.Height);
                Rectangle target3 = new Rectangle(target2.X + target2.Width, 0, unstrechedBitmapWidth, targetBounds.Height);
                // The target is too narrow to hold the middle plus the whole fixed piece. The
                // middle is dropped, and the fixed piece takes all the space between the borders.
                // Example: a 300-wide target gives a middle of 300-16-302=-18, so target3 starts
                // at 8 and is 284 wide.
                if (target2.Width <= 0)
                {
                    target3.X = borderWidth;
                    target3.Width = resizedBitmap.Size.Width - borderWidth * 2;
                }
                // The right border is always anchored to the right edge of the result, whatever
                // happened to the slices before it.
                Rectangle target4 = new Rectangle(resizedBitmap.Size.Width - borderWidth, 0, borderWidth, targetBounds.Height);

                Rectangle source1 = new Rectangle(0, 0, borderWidth, originalSize.Height);
                Rectangle source2 = new Rectangle(borderWidth, 0, originalSize.Width - borderWidth * 2 - unstrechedBitmapWidth, originalSize.Height);

                Rectangle source3 = new Rectangle(source2.X + source2.Width, 0, unstrechedBitmapWidth, originalSize.Height);
                // The same fallback on the source side. It applies when the texture itself is
                // narrower than two borders plus the fixed piece.
                if (source2.Width <= 0)
                {
                    source3.X = borderWidth;
                    source3.Width = target3.Width;
                }

                Rectangle source4 = new Rectangle(originalSize.Width - borderWidth, 0, borderWidth, originalSize.Height);
                g.DrawImage(source, target1, source1, GraphicsUnit.Pixel);
                // The normal path stretches the middle and copies the fixed piece. The narrow path
                // draws only a cropped part of the fixed piece.
                if (target2.Width > 0)
                {
                    g.DrawImage(source, target2, source2, GraphicsUnit.Pixel);
                    g.DrawImage(source, target3, source3, GraphicsUnit.Pixel);
                }
                else
                {
                    // Takes the leftmost target3.Width columns of the fixed piece. In the 400-wide
                    // example this starts at 400-8-302=90 and is 284 wide. The fixed piece is
                    // therefore cut off on its right rather than squeezed.
                    Bitmap extractedBitmap = ExtractBitmap(source, new Rectangle(source.Size.Width - borderWidth - unstrechedBitmapWidth, 0, target3.Width, source.Size.Height));
                    try
                    {
                        // DrawImageUnscaled uses only the location of this rectangle, so the
                        // extracted bitmap lands at x=borderWidth at its own size.
                        g.DrawImageUnscaled(extractedBitmap, new Rectangle(borderWidth, 0, source3.Width, source3.Height));
                    }
                    finally
                    {
                        if (extractedBitmap != null) { extractedBitmap.Dispose(); }
                    }
                }
                // The right border is drawn last, so it covers any slice that reaches past the
                // right edge minus borderWidth.
                g.DrawImage(source, target4, source4, GraphicsUnit.Pixel);

            }
            return resizedBitmap;
        }
        /// <summary>
        /// Three-slice stretch whose border is 10% of the source width, using integer division.
        /// Example: a 45-wide source gives a border of 450/100=4. With a 60-wide target, columns
        /// 0-4 and 41-45 copy to 0-4 and 56-60, and the 37-pixel middle stretches to 52.
        /// </summary>
        private static Bitmap GetHorizontallyStretchedBitmap(Bitmap source, Rectangle bounds)
        {
            Bitmap resizedBitmap = new Bitmap(bounds.Width, bounds.Height);
            Size originalSize = source.Size;
            int borderWidth = (10 * originalSize.Width) / 100;
            using (Graphics g = Graphics.FromImage(resizedBitmap))
            {

                // Define areas and draw the stretchable part
                Rectangle target1 = new Rectangle(0, 0, borderWidth, bounds.Height);
                Rectangle target2 = new Rectangle(target1.Width, 0, bounds.Width - borderWidth * 2, bounds.Height);
                Rectangle target3 = new Rectangle(bounds.Width - borderWidth, 0, borderWidth, bounds.Height);

                Rectangle source1 = new Rectangle(0, 0, borderWidth, originalSize.Height);
                Rectangle source2 = new Rectangle(borderWidth, 0, originalSize.Width - borderWidth * 2, originalSize.Height);
                Rectangle source3 = new Rectangle(originalSize.Width - borderWidth, 0, borderWidth, originalSize.Height);
                g.DrawImage(source, target1, source1, GraphicsUnit.Pixel);
                g.DrawImage(source, target2, source2, GraphicsUnit.Pixel);
                g.DrawImage(source, target3, source3, GraphicsUnit.Pixel);

            }

            return resizedBitmap;
        }
        /// <summary>
        /// Paints the caption background using the four-slice stretch with an 8-pixel border and a
        /// 302-pixel fixed piece. The title glyph is drawn only when a background texture exists.
        /// </summary>
        private static void DrawCaptionBackground(ref Graphics g, CaptionPaintData paint)
        {
            Rectangle titleBounds = paint.Bounds;
            if (paint.Texture != null)
            {
                using (var bitmap = GetHorizontallyStretchedBitmap(paint.Texture, titleBounds,8, 302))
                {
                    g.DrawImage(bitmap, titleBounds);
                }
                if (paint.TitleGlyph != null)
                {
                    try
                    {
                        // The glyph is indented by the left padding and vertically centred on its
                        // own height, then shifted down by the top padding. Its size is reduced by
                        // the padding sums. Example: a caption 30 high, a 20x20 glyph and padding
                        // of 2 on each side give y = top+2+5 and a 16x16 draw.
                        Rectangle iconDest = new Rectangle(titleBounds.X + paint.Padding.Left, titleBounds.Y + paint.Padding.Top + ((titleBounds.Height - paint.TitleGlyph.Height) / 2), paint.TitleGlyph.Width - (paint.Padding.Left + paint.Padding.Right), paint.TitleGlyph.Height-(paint.Padding.Top+paint.Padding.Bottom));
                        g.DrawImage(paint.TitleGlyph, iconDest);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Paints one caption button: the background stretches with the 10%-border variant when
        /// ButtonTexture is set. The icon is always drawn at its natural size, centred in Bounds
        /// and shifted down 1 pixel. Example: bounds 30x20 at (100,4) with a 16x16 icon put the
        /// icon at (107,7).
        /// </summary>
        private static void DrawCaptionButton(ref Graphics g, CaptionButtonPaintData data)
        {
            Rectangle destBitmap = data.Bounds;
            if (data.ButtonTexture != null)
            {
                using (var bmp = GetHorizontallyStretchedBitmap(data.ButtonTexture, destBitmap))
                {
                    g.DrawImage(bmp, destBitmap);
                }
            }
            Rectangle destImage = new Rectangle(destBitmap.X + ((destBitmap.Width - data.IconTexture.Width) / 2), 1 + destBitmap.Y + ((destBitmap.Height - data.IconTexture.Height) / 2), data.IconTexture.Width, data.IconTexture.Height);
            g.DrawImage(data.IconTexture, destImage);
        }
        /// <summary>
        /// Draws the window icon and the caption buttons and records their combined size in
        /// ControlBoxBounds. DrawCaptionText reads that size, so the buttons are drawn first.
        /// </summary>
        private static void DrawCaptionButtons(ref Graphics g, CaptionPaintData paint)
        {
            // On this early return ControlBoxBounds keeps whatever value it already had, and
            // DrawCaptionText still subtracts its width.
            if (!paint.DisplayCaptionButtons)
            {
                return;
            }

            // Only Width and Height are accumulated, and the location stays at (0,0). Width sums
            // the icon and all buttons side by side; Height is the tallest button.
            Rectangle buttonsBounds = Rectangle.Empty;
            // Draw icon
            if (paint.DisplayIcon && paint.Icon != null)
            {
                Rectangle iconBounds = new Rectangle(Point.Empty, paint.IconSize);
                // The icon sits at a fixed x of 6 and is centred on the caption height from y=0.
                // The position of paint.Bounds is not added.
                iconBounds.X = 6;
                iconBounds.Y = (paint.Bounds.Height - iconBounds.Height) / 2;
                buttonsBounds.Width = buttonsBounds.Width + iconBounds.Width;
                using (Icon icon = new Icon(paint.Icon, paint.IconSize))
                {
                    g.DrawIcon(icon, iconBounds);
                }
            }
            // Draw caption buttons
            if (paint.CaptionButtons != null)
            {
                // Buttons are keyed by HitTest, so two entries with the same HitTest make Add
                // throw ArgumentException.
                Dictionary<HitTest, CaptionButtonPaintData> dict = new Dictionary<HitTest, CaptionButtonPaintData>();
                foreach (CaptionButtonPaintData data in paint.CaptionButtons)
                {
                    buttonsBounds.Height = Math.Max(buttonsBounds.Height, data.Bounds.Height);
                    // Every button's width is counted, including the case below where only the
                    // close button is painted.
                    buttonsBounds.Width = buttonsBounds.Width + data.Bounds.Width;
                    dict.Add(data.HitTest, data);
                }
                // Both the maximize and minimize entries must be present, or the indexer throws
                // KeyNotFoundException. If neither is enabled, only the close button is painted,
                // and it must be present too.
                if (dict[HitTest.HTMAXBUTTON].IsEnabled || dict[HitTest.HTMINBUTTON].IsEnabled)
                {
                    foreach (CaptionButtonPaintData data in dict.Values)
                    {
                        // Each button paints at its own Bounds, so the loop order only matters
                        // where button bounds overlap.
                        WindowSkinRendererHelper.DrawCaptionButton(ref g, data);
                    }
                }
                else
                {
                    DrawCaptionButton(ref g, dict[HitTest.HTCLOSE]);
                }
            }
            // This value is written here so that DrawCaptionText, called next, can keep the title
            // clear of the icon and buttons.
            paint.ControlBoxBounds = buttonsBounds;
        }
        private static void DrawCaptionText(ref Graphics g, CaptionPaintData paint)
        {
            Rectangle titleBounds = paint.Bounds;
            // The title area loses the full icon-plus-buttons width measured by
            // DrawCaptionButtons.
            titleBounds.Width = titleBounds.Width - paint.ControlBoxBounds.Width;
            if (paint.DisplayIcon)
            {
                // X is replaced with the icon width plus 2 rather than added to Bounds.X, and the
                // width is not reduced by this shift. Example: a 16-pixel icon starts the text at
                // x=18.
                titleBounds.X = paint.IconSize.Width + 2;
            }
            // Draw title
            if (paint.DisplayTitle)
            {
                // EndEllipsis shortens text that does not fit, VerticalCenter centres it in the
                // caption height, and PreserveGraphicsClipping keeps the clip region already set
                // on g.
                TextFormatFlags flags = TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter | TextFormatFlags.PreserveGraphicsClipping;
                // Any alignment other than Center or Right falls through to Left.
                if (paint.TextAlignment == HorizontalAlignment.Center)
                {
                    flags |= TextFormatFlags.HorizontalCenter;
                }
                else if (paint.TextAlignment == HorizontalAlignment.Right)
                {
                    flags |= TextFormatFlags.Right;
                }
                else
                {
                    flags |= TextFormatFlags.Left;
                }
                // SystemFonts.CaptionFont hands back a new Font on each access, so disposing it
                // here is correct.
                using (Font captionFont = SystemFonts.CaptionFont)
                {
                    TextRenderer.DrawText(g, paint.Text, captionFont, titleBounds, paint.TextColor, flags);
                }
            }
        }
        /// <summary>
        /// Order matters: background first, then buttons and icon, then the text, which keeps clear
        /// of the buttons just measured. A zero width or height draws nothing; negative sizes are not
        /// filtered here.
        /// </summary>
        public static void DrawCaption(Graphics g, CaptionPaintData paint)
        {
            if (paint.Bounds.Width == 0 || paint.Bounds.Height == 0)
            {
                return;
            }

            DrawCaptionBackground(ref g, paint);


            DrawCaptionButtons(ref g, paint);

            DrawCaptionText(ref g, paint);
                       
        }
        /// <summary>
        /// Every side uses one cornerSize, made from the Left and Top widths plus 4. Example:
        /// Left=4 and Top=6 give 8x10, so the left strip spans y=10 to height-10 and is 8 wide.
        /// Each strip is first scaled into a temporary bitmap and then drawn 1:1.
        /// </summary>
        private static void DrawWindowSide(ref Graphics g, WindowSides side, WindowPaintData paint)
        {
            Rectangle winBounds = paint.Bounds;
            Padding borderWidths = paint.BorderWidths;
            Size cornerSize = new Size(borderWidths.Left + 4, borderWidths.Top + 4);
            switch (side)
            {
                case WindowSides.Left:
                    if (borderWidths.Left != 0)
                    {
                        Rectangle dest = new Rectangle(0, cornerSize.Height, cornerSize.Width, winBounds.Height - (cornerSize.Height * 2));
                        // A window shorter than two corner heights gives a negative height, and
                        // the side is skipped.
                        if (dest.Height < 0 || dest.Width < 0)
                        {
                            return;
                        }
                        using (Bitmap sideBitmap = new Bitmap(dest.Width, dest.Height))
                        {
                            // Draw image
                            using (Graphics g2 = Graphics.FromImage(sideBitmap))
                            {
                                // Samples the texture's left columns between its corners. The
                                // source height has 1 added, so the strip reaches one row further
                                // than the destination formula.
                                g2.DrawImage(paint.BorderTexture, new Rectangle(0, 0, sideBitmap.Width, sideBitmap.Height), new Rectangle(0, cornerSize.Height, cornerSize.Width, paint.BorderTexture.Height - (cornerSize.Height * 2) + 1), GraphicsUnit.Pixel);
                            }
                            // Draw on graphics
                            g.DrawImage(sideBitmap, dest);
                        }
                    }
                    break;
                case WindowSides.Right:
                    // Right only controls whether this side is drawn. Its width and source columns
                    // come from cornerSize, which uses Left.
                    if (borderWidths.Right != 0)
                    {
                        Rectangle dest = new Rectangle(winBounds.Width - cornerSize.Width, cornerSize.Height, cornerSize.Width, winBounds.Height - (cornerSize.Height * 2));
                        if (dest.Height < 0 || dest.Width < 0)
                        {
                            return;
                        }
                        using (Bitmap sideBitmap = new Bitmap(dest.Width, dest.Height))
                        {
                            // Draw image
                            using (Graphics g2 = Graphics.FromImage(sideBitmap))
                            {
                                // Samples the rightmost cornerSize.Width columns of the texture
                                // between its top and bottom corners.
                                g2.DrawImage(paint.BorderTexture, new Rectangle(0, 0, sideBitmap.Width, sideBitmap.Height), new Rectangle(paint.BorderTexture.Width - cornerSize.Width, cornerSize.Height, cornerSize.Width, paint.BorderTexture.Height - (cornerSize.Height * 2) + 1), GraphicsUnit.Pixel);
                            }
                            // Draw on graphics
                            g.DrawImage(sideBitmap, dest);
                        }
                    }
                    break;
                case WindowSides.Bottom:
                    if (borderWidths.Bottom != 0)
                    {
                        // The bottom strip's height is cornerSize.Height, which comes from Top,
                        // not Bottom.
                        Rectangle dest = new Rectangle(cornerSize.Width, winBounds.Height - cornerSize.Height, winBounds.Width - cornerSize.Width * 2, cornerSize.Height);
                        if (dest.Height < 0 || dest.Width < 0)
                        {
                            return;
                        }
                        using (Bitmap sideBitmap = new Bitmap(dest.Width, dest.Height))
                        {
                            // Draw image
                            using (Graphics g2 = Graphics.FromImage(sideBitmap))
                            {
                                // Samples the bottom rows of the texture between its corners, with
                                // one extra column in the source width.
                                g2.DrawImage(paint.BorderTexture, new Rectangle(0, 0, sideBitmap.Width, sideBitmap.Height), new Rectangle(cornerSize.Width, paint.BorderTexture.Height - cornerSize.Height, paint.BorderTexture.Width - cornerSize.Width * 2 + 1, cornerSize.Height), GraphicsUnit.Pixel);
                            }
                            // Draw on graphics
                            g.DrawImage(sideBitmap, dest);
                        }
                    }
                    break;
                // Unlike the other sides, the top strip is drawn whatever BorderTexture.Top is.
                case WindowSides.Top:
                    {
                        Rectangle dest = new Rectangle(cornerSize.Width, 0, winBounds.Width - cornerSize.Width * 2, cornerSize.Height);
                        if (dest.Height < 0 || dest.Width < 0)
                        {
                            return;
                        }
                        using (Bitmap sideBitmap = new Bitmap(dest.Width, dest.Height))
                        {
                            // Draw image
                            using (Graphics g2 = Graphics.FromImage(sideBitmap))
                            {
                                g2.DrawImage(paint.BorderTexture, new Rectangle(0, 0, sideBitmap.Width, sideBitmap.Height), new Rectangle(cornerSize.Width, 0, paint.BorderTexture.Width - cornerSize.Width * 2 + 1, cornerSize.Height), GraphicsUnit.Pixel);
                            }
                            // Draw on graphics
                            g.DrawImage(sideBitmap, dest);
                        }
                        break;
                    }
            }
        }
        /// <summary>
        /// Copies each cornerSize block from the matching corner of BorderTexture into the same
        /// corner of the window. Every corner is gated on both of its adjacent border widths being
        /// nonzero.
        /// </summary>
        private static void DrawWindowCorner(ref Graphics g, WindowCorners corner, WindowPaintData paint)
        {
            Rectangle winBounds = paint.Bounds;
            Padding borderWidths = paint.BorderWidths;
            Size cornerSize = new Size(borderWidths.Left + 4, borderWidths.Top + 4);
            switch (corner)
            {
                case WindowCorners.TopLeft:
                    if (borderWidths.Left != 0 && borderWidths.Top != 0)
                    {
                        Rectangle dest = new Rectangle(Point.Empty, cornerSize);
                        if (dest.Height < 0 || dest.Width < 0)
                        {
                            return;
                        }
                        using (Bitmap sideBitmap = new Bitmap(dest.Width, dest.Height))
                        {
                            // Draw image
                            using (Graphics g2 = Graphics.FromImage(sideBitmap))
                            {
                                // Source and destination are both cornerSize, so the temporary
                                // bitmap holds a 1:1 copy of the texture corner.
                                g2.DrawImage(paint.BorderTexture, new Rectangle(0, 0, sideBitmap.Width, sideBitmap.Height), new Rectangle(Point.Empty, cornerSize), GraphicsUnit.Pixel);
                            }
                            // Draw on graphics
                            g.DrawImage(sideBitmap, dest);
                        }
                    }
                    break;
                case WindowCorners.TopRight:
                    if (borderWidths.Right != 0 && borderWidths.Top != 0)
                    {
                        Rectangle dest = new Rectangle(new Point(winBounds.Width - cornerSize.Width, 0), cornerSize);
                        if (dest.Height < 0 || dest.Width < 0)
                        {
                            return;
                        }
                        using (Bitmap sideBitmap = new Bitmap(dest.Width, dest.Height))
                        {
                            // Draw image
                            using (Graphics g2 = Graphics.FromImage(sideBitmap))
                            {
                                g2.DrawImage(paint.BorderTexture, new Rectangle(0, 0, sideBitmap.Width, sideBitmap.Height), new Rectangle(new Point(paint.BorderTexture.Width - cornerSize.Width, 0), cornerSize), GraphicsUnit.Pixel);
                            }
                            // Draw on graphics
                            g.DrawImage(sideBitmap, dest);
                        }
                    }
                    break;
                case WindowCorners.BottomLeft:
                    if (borderWidths.Left != 0 && borderWidths.Bottom != 0)
                    {
                        Rectangle dest = new Rectangle(new Point(0, winBounds.Height - cornerSize.Height), cornerSize);
                        if (dest.Height < 0 || dest.Width < 0)
                        {
                            return;
                        }
                        using (Bitmap sideBitmap = new Bitmap(dest.Width, dest.Height))
                        {
                            // Draw image
                            using (Graphics g2 = Graphics.FromImage(sideBitmap))
                            {
                                g2.DrawImage(paint.BorderTexture, new Rectangle(0, 0, sideBitmap.Width, sideBitmap.Height), new Rectangle(new Point(0, paint.BorderTexture.Height - cornerSize.Height), cornerSize), GraphicsUnit.Pixel);
                            }
                            // Draw on graphics
                            g.DrawImage(sideBitmap, dest);
                        }
                    }
                    break;
                case WindowCorners.BottomRight:
                    if (borderWidths.Right != 0 && borderWidths.Bottom != 0)
                    {
                        Rectangle dest = new Rectangle(new Point(winBounds.Width - cornerSize.Width, winBounds.Height - cornerSize.Height), cornerSize);
                        if (dest.Height < 0 || dest.Width < 0)
                        {
                            return;
                        }
                        using (Bitmap sideBitmap = new Bitmap(dest.Width, dest.Height))
                        {
                            // Draw image
                            using (Graphics g2 = Graphics.FromImage(sideBitmap))
                            {
                                // The bottom-right block is measured back from the texture's own
                                // width and height, so textures of any size line up by their
                                // corners.
                                g2.DrawImage(paint.BorderTexture, new Rectangle(0, 0, sideBitmap.Width, sideBitmap.Height), new Rectangle(new Point(paint.BorderTexture.Width - cornerSize.Width, paint.BorderTexture.Height - cornerSize.Height), cornerSize), GraphicsUnit.Pixel);
                            }
                            // Draw on graphics
                            g.DrawImage(sideBitmap, dest);
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Only the size of Bounds is used, and every piece is placed relative to the origin of g.
        /// Sides are drawn before corners, so a corner covers any side pixels that reach into its
        /// block.
        /// </summary>
        public static void DrawWindow(Graphics g, WindowPaintData paint)
        {
            if (paint.Bounds.Width <= 0 || paint.Bounds.Height <= 0)
            {
                return;
            }
            DrawWindowSide(ref g, WindowSides.Top, paint);

            DrawWindowSide(ref g, WindowSides.Left, paint);
            DrawWindowSide(ref g, WindowSides.Bottom, paint);
            DrawWindowSide(ref g, WindowSides.Right, paint);

            DrawWindowCorner(ref g, WindowCorners.TopLeft, paint);
            DrawWindowCorner(ref g, WindowCorners.TopRight, paint);
            DrawWindowCorner(ref g, WindowCorners.BottomLeft, paint);
            DrawWindowCorner(ref g, WindowCorners.BottomRight, paint);
        }
        /// <summary>
        /// Paints the footer with a 12-pixel border and a 10-pixel fixed piece on the right, using
        /// the four-slice stretch. Nothing is drawn when Texture is null.
        /// </summary>
        public static void DrawFooter(Graphics g, FooterPaintData paint)
        {
            Rectangle footerBounds = paint.Bounds;
            if (paint.Texture != null)
            {
                using (var bitmap = GetHorizontallyStretchedBitmap(paint.Texture, footerBounds,12,10))
                {
                    g.DrawImage(bitmap, footerBounds);
                }
            }
        }
    }
}
