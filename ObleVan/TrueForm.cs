using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ralralio;

namespace ObleVan
{
    /// <summary>
    /// The base of every window of the program: it knows its TrueApp and draws its own skinned frame
    /// (border, caption with its buttons, footer) with WindowSkinRendererHelper.
    /// </summary>
    public class TrueForm : Form
    {
        const int CaptionHeight = 30;
        const int FooterHeight = 24;
        const int Grip = 6;
        static readonly Padding BorderWidths = new Padding(4);
        static readonly Bitmap captionTexture = Properties.Resources.skin_caption;
        static readonly Bitmap borderTexture = Properties.Resources.skin_border;
        static readonly Bitmap footerTexture = Properties.Resources.skin_footer;
        static readonly HitTest[] buttonKinds = { HitTest.HTMINBUTTON, HitTest.HTMAXBUTTON, HitTest.HTCLOSE };

        public TrueApp appContext;

        /// <summary>
        /// Sizable windows resize by their edges; Fixed ones don't.
        /// </summary>
        public WindowSkinScheme SkinScheme { get; set; }

        CaptionPaintData caption = new CaptionPaintData();
        HitTest dragHit = HitTest.HTNOWHERE;
        Point dragStart;
        Rectangle dragBounds;
        Rectangle restoreBounds = Rectangle.Empty;

        public TrueForm()
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.Manual;
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
            this.BackColor = Color.White;
            this.Padding = new Padding(8, CaptionHeight + 4, 8, FooterHeight + 4);
        }

        /// <summary>
        /// True unless the program's authorization ended in fraud, a foreign licence or exit.
        /// </summary>
        public bool PassedSecurityCheck
        {
            get
            {
                if (appContext == null) return false;
                AppReg.Mode mode = appContext.ApplicationMode;
                return mode != AppReg.Mode.Fraud && mode != AppReg.Mode.FailedUID && mode != AppReg.Mode.Exit;
            }
        }

        /// <summary>
        /// Called once the program has been unlocked.
        /// </summary>
        public virtual void DoUnlock()
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            WindowSkinRendererHelper.DrawWindow(e.Graphics, new WindowPaintData { Bounds = new Rectangle(Point.Empty, this.Size), BorderWidths = BorderWidths, BorderTexture = borderTexture });

            if (caption.TitleGlyph == null)
                using (Bitmap icon = this.Icon.ToBitmap())
                using (Bitmap small = new Bitmap(icon, 16, 16))
                    caption.TitleGlyph = TCToolbox.PaintCaption(small);
            caption.Bounds = new Rectangle(0, 0, this.Width, CaptionHeight);
            caption.Texture = captionTexture;
            caption.Text = this.Text;
            caption.TextColor = Color.White;
            caption.TextAlignment = HorizontalAlignment.Center;
            caption.DisplayTitle = true;
            caption.DisplayCaptionButtons = this.ControlBox;
            List<CaptionButtonPaintData> buttons = new List<CaptionButtonPaintData>();
            foreach (HitTest kind in buttonKinds)
            {
                buttons.Add(new CaptionButtonPaintData { Bounds = ButtonBounds(kind), HitTest = kind, IsEnabled = IsButtonEnabled(kind), IconTexture = ButtonIcon(kind, IsButtonEnabled(kind)) });
            }
            caption.CaptionButtons = buttons;
            WindowSkinRendererHelper.DrawCaption(e.Graphics, caption);

            WindowSkinRendererHelper.DrawFooter(e.Graphics, new FooterPaintData { Bounds = new Rectangle(0, this.Height - FooterHeight, this.Width, FooterHeight), Texture = footerTexture });
        }

        Rectangle ButtonBounds(HitTest kind)
        {
            int index = Array.IndexOf(buttonKinds, kind);
            return new Rectangle(this.Width - BorderWidths.Right - 4 - 26 * (buttonKinds.Length - index), 5, 26, 20);
        }

        bool IsButtonEnabled(HitTest kind)
        {
            if (kind == HitTest.HTMINBUTTON) return this.MinimizeBox;
            if (kind == HitTest.HTMAXBUTTON) return this.MaximizeBox;
            return true;
        }

        static Bitmap ButtonIcon(HitTest kind, bool enabled)
        {
            Bitmap icon = new Bitmap(10, 10);
            using (Graphics g = Graphics.FromImage(icon))
            using (Pen pen = new Pen(enabled ? Color.White : Color.Gray, 2))
            {
                if (kind == HitTest.HTMINBUTTON) g.DrawLine(pen, 0, 8, 10, 8);
                else if (kind == HitTest.HTMAXBUTTON) g.DrawRectangle(pen, 1, 1, 8, 8);
                else
                {
                    g.DrawLine(pen, 0, 0, 10, 10);
                    g.DrawLine(pen, 0, 10, 10, 0);
                }
            }
            return icon;
        }

        HitTest HitTestAt(Point p)
        {
            if (this.ControlBox)
            {
                foreach (HitTest kind in buttonKinds)
                {
                    if (ButtonBounds(kind).Contains(p)) return kind;
                }
            }
            if (this.SkinScheme == WindowSkinScheme.Sizable && restoreBounds.IsEmpty)
            {
                bool left = p.X < Grip, right = p.X >= this.Width - Grip, top = p.Y < Grip, bottom = p.Y >= this.Height - Grip;
                if (top && left) return HitTest.HTTOPLEFT;
                if (top && right) return HitTest.HTTOPRIGHT;
                if (bottom && left) return HitTest.HTBOTTOMLEFT;
                if (bottom && right) return HitTest.HTBOTTOMRIGHT;
                if (left) return HitTest.HTLEFT;
                if (right) return HitTest.HTRIGHT;
                if (top) return HitTest.HTTOP;
                if (bottom) return HitTest.HTBOTTOM;
            }
            return p.Y < CaptionHeight ? HitTest.HTCAPTION : HitTest.HTCLIENT;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left) return;
            dragHit = HitTestAt(e.Location);
            dragStart = PointToScreen(e.Location);
            dragBounds = this.Bounds;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragHit == HitTest.HTNOWHERE)
            {
                this.Cursor = SizeCursor(HitTestAt(e.Location));
                return;
            }
            Point p = PointToScreen(e.Location);
            int dx = p.X - dragStart.X, dy = p.Y - dragStart.Y;
            Rectangle b = dragBounds;
            if (dragHit == HitTest.HTCAPTION && restoreBounds.IsEmpty)
            {
                this.Location = new Point(b.X + dx, b.Y + dy);
                return;
            }
            if (dragHit == HitTest.HTLEFT || dragHit == HitTest.HTTOPLEFT || dragHit == HitTest.HTBOTTOMLEFT) { b.X += dx; b.Width -= dx; }
            if (dragHit == HitTest.HTRIGHT || dragHit == HitTest.HTTOPRIGHT || dragHit == HitTest.HTBOTTOMRIGHT) b.Width += dx;
            if (dragHit == HitTest.HTTOP || dragHit == HitTest.HTTOPLEFT || dragHit == HitTest.HTTOPRIGHT) { b.Y += dy; b.Height -= dy; }
            if (dragHit == HitTest.HTBOTTOM || dragHit == HitTest.HTBOTTOMLEFT || dragHit == HitTest.HTBOTTOMRIGHT) b.Height += dy;
            if (b != dragBounds && b.Width >= 26 * 4 + Grip * 2 && b.Height >= CaptionHeight + FooterHeight) this.Bounds = b;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            HitTest pressed = dragHit;
            dragHit = HitTest.HTNOWHERE;
            if (pressed != HitTestAt(e.Location) || !IsButtonEnabled(pressed)) return;
            if (pressed == HitTest.HTCLOSE) this.Close();
            else if (pressed == HitTest.HTMINBUTTON) this.WindowState = FormWindowState.Minimized;
            else if (pressed == HitTest.HTMAXBUTTON && restoreBounds.IsEmpty)
            {
                // Maximized by hand: a frameless window has no window manager frame to maximize it.
                restoreBounds = this.Bounds;
                this.Bounds = Screen.FromControl(this).WorkingArea;
            }
            else if (pressed == HitTest.HTMAXBUTTON)
            {
                this.Bounds = restoreBounds;
                restoreBounds = Rectangle.Empty;
            }
        }

        static Cursor SizeCursor(HitTest hit)
        {
            switch (hit)
            {
                case HitTest.HTLEFT: case HitTest.HTRIGHT: return Cursors.SizeWE;
                case HitTest.HTTOP: case HitTest.HTBOTTOM: return Cursors.SizeNS;
                case HitTest.HTTOPLEFT: case HitTest.HTBOTTOMRIGHT: return Cursors.SizeNWSE;
                case HitTest.HTTOPRIGHT: case HitTest.HTBOTTOMLEFT: return Cursors.SizeNESW;
                default: return Cursors.Default;
            }
        }
    }
}
