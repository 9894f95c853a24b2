/*
 * Rounded clickable button that shows its Text or, when Text is null or empty, one of three images
 * chosen by enabled and hover state. Mouse enter and leave flip isMouseOver and repaint, and
 * releasing the mouse on an enabled button calls the Click action. Setting Text recomputes
 * MinimumSize from the measured text, and Color both feeds the base background and triggers a
 * repaint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Melnotro.Controls.Custom
{
    public partial class VaultExplorerButton : BaseRoundedEdit
    {
        private Color color;
        private bool isMouseOver;
        private string text;

        public VaultExplorerButton()
        {
            InitializeComponent();

            CornerRadius = 2;
            Color = Style.VaultExplorerButtonColor;

            MouseEnter += (s, e) =>
            {
                isMouseOver = true;
                Invalidate();
            };

            MouseLeave += (s, e) =>
            {
                isMouseOver = false;
                Invalidate();
            };

            // Fires on release of any mouse button; nothing happens if Click is unset.
            MouseUp += (s, e) =>
            {
                if (!Enabled) return;
                Click?.Invoke();
            };
        }

        public Color Color
        {
            get { return color; }
            set
            {
                color = value;
                Invalidate();
            }
        }

        /// <summary>
        /// A plain Action property rather than an event, so assigning it replaces any earlier
        /// handler.
        /// </summary>
        public Action Click { get; set; }

        public Bitmap NormalImage { get; set; }

        public Bitmap HoverImage { get; set; }

        public Bitmap DisabledImage { get; set; }

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                UpdateSize();
            }
        }

        /// <summary>
        /// Padding plus measured text size; with 4 pixels of padding on every side and text
        /// measuring 60x15, MinimumSize becomes 68x23.
        /// </summary>
        protected void UpdateSize()
        {
            var size = TextRenderer.MeasureText(text, Style.VaultExplorerButtonFont);

            MinimumSize = new Size(Padding.Left + Padding.Right + size.Width, Padding.Top + Padding.Bottom + size.Height);
        }

        protected override Color GetControlColor()
        {
            return Color;
        }

        protected override void Draw(Graphics graphics, Rectangle clip)
        {
            // The base draws first so that the text or image lands on top of it.
            base.Draw(graphics, clip);

            if (string.IsNullOrEmpty(Text))
            {
                DrawImage(graphics, clip);
            }
            else
            {
                DrawText(graphics, clip);
            }
        }

        protected void DrawText(Graphics graphics, Rectangle clip)
        {
            // Disabled takes priority over hover, so a disabled button under the mouse still uses
            // DisabledTextBrush; normal text uses the border brush.
            var foreBrush = !Enabled ? Style.DisabledTextBrush :
                isMouseOver ? Style.HighlightTextBrush : BorderBrush;

            var originalTextRendering = graphics.TextRenderingHint;

            try
            {
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                graphics.DrawString(Text, Style.VaultExplorerButtonFont,
                     foreBrush, clip, Style.MessageFormat);
            }
            finally
            {
                graphics.TextRenderingHint = originalTextRendering;
            }
        }

        protected void DrawImage(Graphics graphics, Rectangle clip)
        {
            // Uses the same priority as the text; if the image for the current state is null,
            // nothing is drawn.
            var image = !Enabled ? DisabledImage :  isMouseOver ? HoverImage : NormalImage;
            if (image == null) return;

            // Centers the image within the clip's size; a 16x16 image in a 32x32 clip is drawn at
            // (8, 8).
            var x = (clip.Width - image.Width) / 2;
            var y = (clip.Height - image.Height) / 2;

            graphics.DrawImage(image, new Point(x, y));
        }
    }
}
