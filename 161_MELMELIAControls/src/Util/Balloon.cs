/*
 * A ToolTip set up as an info balloon, which shows a title and text taken from a
 * BalloonTipAttribute. It can appear at the centre of a tool strip item or on any window. Both
 * public Show overloads pass into a private one, which sets the title and then shows the text for
 * the attribute's Duration. IsDisposed records that Dispose has run, so callers can tell whether
 * the tip can still be used.
 */
namespace MELMELIA.Controls.Util
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using MELMELIA.Common;

    public class Balloon : ToolTip
    {
        public bool IsDisposed { get; private set; }

        public Balloon()
        {
            this.CommonSetup();
        }

        public Balloon(IContainer container)
            : base(container)
        {
            this.CommonSetup();
        }

        public void Show(ToolStripItem item, BalloonTipAttribute data)
        {
            ToolStrip ts = item.Owner;
            // ToolStripItem.Bounds is relative to the owning ToolStrip, so the point is shown on
            // ts rather than on the item itself.
            Point p = item.Bounds.Centre();

            this.Show(ts, p, data.Title, data.Text, data.Duration);
        }

        public void Show(IWin32Window host, Point? offset, BalloonTipAttribute data)
        {
            this.Show(host, offset, data.Title, data.Text, data.Duration);
        }

        /// <summary>
        /// A null offset lets the ToolTip place the balloon itself; otherwise the offset is
        /// relative to host.
        /// </summary>
        void Show(IWin32Window host, Point? offset, string title, string txt, int duration)
        {
            this.ToolTipTitle = title;

            if (offset == null)
            {
                // An empty tip is shown for one millisecond before the real text is shown for the
                // full duration.
                this.Show("", host, 1);
                this.Show(txt, host, duration);
            }
            else
            {
                this.Show("", host, offset.Value, 1);
                this.Show(txt, host, offset.Value, duration);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The flag is set before the base dispose runs, so it reads true even if the base call
            // throws.
            this.IsDisposed = true;
            base.Dispose(disposing);
        }

        void CommonSetup()
        {
            this.IsBalloon = true;
            // InitialDelay is in milliseconds, so the tip waits half a second.
            this.InitialDelay = 500;
            this.ToolTipIcon = ToolTipIcon.Info;
        }
    }

    /// <summary>
    /// Holds the content for one balloon. Duration is passed to ToolTip.Show as milliseconds.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class BalloonTipAttribute : Attribute
    {
        public string Title;
        public string Text;
        public int Duration;
        public int NumTimesToShow;

        public BalloonTipAttribute(string title, string text, int duration, int numTimesToShow)
        {
            this.Title = title;
            this.Text = text;
            this.Duration = duration;
            this.NumTimesToShow = numTimesToShow;
        }
    }
}
