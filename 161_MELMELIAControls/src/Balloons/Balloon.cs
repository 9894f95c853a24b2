/*
 * Shows balloon-style informational tooltips described by a BalloonTipDefinition. A tip either
 * points at the centre of a tool strip item or appears on a window, at a given point or without
 * one. Both public Show overloads pass the definition's title, text and duration to one private
 * Show, which sets the title and shows the text for that duration in milliseconds.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MELMELIA.Common;

namespace MELMELIA.Controls.Balloons
{
    public class Balloon : ToolTip
    {
        public bool IsDisposed { get; private set; }

        public Balloon()
        {
            IsBalloon = true;
            InitialDelay = 500;

            ToolTipIcon = ToolTipIcon.Info;
        }

        public Balloon(IContainer container) : this()
        {
            container.Add(this);
        }

        protected override void Dispose(bool disposing)
        {
            // Set even when disposing is false, so callers that check IsDisposed skip a tooltip
            // that is being torn down.
            IsDisposed = true;
            base.Dispose(disposing);
        }

        public void Show(ToolStripItem item, BalloonTipDefinition data)
        {
            var host = item.Owner;
            // Item bounds are relative to the owner strip, which is why the owner is used as the
            // host.
            var offset = item.Bounds.Centre();

            Show(host, offset, data.Title, data.Text, data.Duration);
        }

        public void Show(IWin32Window host, Point? offset, BalloonTipDefinition data)
        {
            Show(host, offset, data.Title, data.Text, data.Duration);
        }

        private void Show(IWin32Window host, Point? offset, string title, string txt,
            System.TimeSpan duration)
        {
            ToolTipTitle = title;
            // The cast drops fractional milliseconds, so a duration of 6.5 ms is shown for 6.
            var ms = (int)duration.TotalMilliseconds;
            if (offset.HasValue)
            {
                // For some reason the title gets stuck on any existing tip when the offset is specified, so clear the title first
                Show("", host, offset.Value, 1);
                Show(txt, host, offset.Value, ms);
            }
            else
            {
                // See comment above
                Show("", host, 1);
                Show(txt, host, ms);
            }
        }
    }
}
