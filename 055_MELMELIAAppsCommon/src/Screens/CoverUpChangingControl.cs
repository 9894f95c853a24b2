/*
 * Hides a control, or a whole parent, while an async operation runs, by laying a PictureBox over
 * it and removing it afterwards. Nested calls share one cover through a call counter: only the
 * outermost call places it, and only the outermost call's completion removes it and raises
 * Uncovered. When the screen-image feature is on, the cover shows a bitmap snapshot copied from
 * the covered control's window with GDI BitBlt. When the feature is off, it is a plain panel in
 * the system control colour.
 */
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.Win32;

namespace MELMELIA.AppsCommon.Screens
{
    public class CoverUpChangingControl : IDisposable
    {
        private static readonly float[][] m_colorMatrixElements =
        {
            new [] { 0.3f, 0.3f, 0.3f, 0, 0 },
            new [] { 0.59f, 0.59f, 0.59f, 0, 0 },
            new [] { 0.11f, 0.11f, 0.11f, 0, 0 },
            new [] { 0.0f, 0.0f, 0.0f, 1f, 0 },
            new [] { 0.0f, 0.0f, 0.0f, 0, 1f }
        };

        private PictureBox? m_coveringControl;
        private Bitmap? m_bitmap;
        /// <summary>
        /// Number of CoverControlAsync calls still running on a visible parent; the cover belongs
        /// to whichever call moved it from 0 to 1.
        /// </summary>
        private int m_callCount;
        private const string FeatureString = "ChangeScreenImage";
        private const string FeatureEnableString = "EnableFeature";

        public bool IsCovered { get; private set; }

        public event EventHandler? Uncovered;

        /// <summary>
        /// True when no feature entry exists; otherwise the entry's enable argument, which also
        /// defaults to true.
        /// </summary>
        private bool IsChangeScreenFeatureEnabled
        {
            get
            {
                bool result = true;
                
                if (Features.Instance.All[FeatureString] is { } switchableFeature)
                {
                    result = switchableFeature.Arguments.GetValue(FeatureEnableString, true);
                }

                return result;
            }
        }

        public async Task<T> CoverControlAsync<T>(Control parent, Control? controlToCover, Func<Task<T>> func)
        {
            // A hidden parent runs the work directly without touching the counter, so nothing is
            // covered or uncovered.
            if (!parent.Visible)
            {
                return await func();
            }

            // Post-increment means only the first call sees 0: the outer call goes 0→1 and places
            // the cover, while a nested call goes 1→2 and skips this step.
            if (m_callCount++ == 0)
            {
                try
                {
                    // Any exception while placing the cover is swallowed, so the work still runs,
                    // just uncovered.
                    IsCovered = PlaceCoverOverControl(parent, controlToCover);
                }
                catch
                {
                }
            }

            try
            {
                return await func();
            }
            finally
            {
                // Only the call that brings the count back to 0 removes the cover, even when func
                // throws.
                if (--m_callCount == 0)
                {
                    // If the parent was disposed during the work, the cover is neither removed nor
                    // disposed here.
                    if (IsCovered && !parent.IsDisposed)
                    {
                        using (new SuspendDraw(parent, true, false))
                        {
                            parent.Controls.Remove(m_coveringControl!);
                        }

                        m_coveringControl!.Dispose();

                        m_coveringControl = null;
                        IsCovered = false;

                        Uncovered?.Invoke(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Adapts work with no result to the generic overload by returning a dummy false.
        /// </summary>
        public async Task CoverControlAsync(Control parent, Control? controlToCover, Func<Task> func)
            => await CoverControlAsync(parent, controlToCover, async () =>
            {
                await func();
                return false;
            });

        /// <summary>
        /// Returns false without adding anything when the parent or the target is hidden or has
        /// zero width or height.
        /// </summary>
        private bool PlaceCoverOverControl(Control parent, Control? controlToCover)
        {
            bool ShouldControlBeCovered(Control control)
            {
                if (!control.Visible)
                {
                    return false;
                }

                if (control.Width < 1)
                {
                    return false;
                }

                if (control.Height < 1)
                {
                    return false;
                }

                return true;
            }

            if (!ShouldControlBeCovered(parent))
            {
                return false;
            }

            if (controlToCover != null && !ShouldControlBeCovered(controlToCover))
            {
                return false;
            }

            PictureBox coveringControl = new()
            {
                BackColor = SystemColors.Control,
            };

            if (controlToCover != null)
            {
                // Bounds are in the coordinates of the target's own parent, so they are mapped to
                // screen coordinates and then into the client coordinates of the parent being
                // covered.
                Rectangle rectangle = controlToCover.Parent != null
                    ? controlToCover.Parent.RectangleToScreen(controlToCover.Bounds)
                    : controlToCover.RectangleToScreen(controlToCover.Bounds);
                
                coveringControl.Bounds = parent.RectangleToClient(rectangle);
            }
            else
            {
                // With no target, the cover keeps its default location and takes the parent's full
                // size.
                coveringControl.Size = parent.Size;
            }

            if (IsChangeScreenFeatureEnabled)
            {
                // The snapshot is taken before the cover is added, so it captures the control
                // rather than the cover.
                CreateBitmapOfControl(controlToCover ?? parent);
                coveringControl.Image = m_bitmap;
            }
            
            parent.Controls.Add(coveringControl);

            m_coveringControl = coveringControl;
            m_coveringControl.BringToFront();

            if (IsChangeScreenFeatureEnabled)
            {
                // Refresh paints the snapshot immediately rather than waiting for the work's
                // message loop.
                m_coveringControl.Refresh();
            }

            return true;
        }

        private void CreateBitmapOfControl(Control control)
        {
            // The bitmap is reused across calls and reallocated only when the control's size
            // differs.
            if (m_bitmap == null || m_bitmap.Size != control.Size)
            {
                m_bitmap?.Dispose();
                m_bitmap = new Bitmap(control.Width, control.Height);
            }

            using var graphics = Graphics.FromImage(m_bitmap);
            CopyImageOfControlToBitmap(control, graphics);
        }

        private void CopyImageOfControlToBitmap(Control control, Graphics graphicsFromBitmap)
        {
            using var graphicsFromControl = Graphics.FromHwnd(control.Handle);

            IntPtr hdc = IntPtr.Zero;
            IntPtr destinationDeviceContext = IntPtr.Zero;

            try
            {
                hdc = graphicsFromBitmap.GetHdc();
                destinationDeviceContext = graphicsFromControl.GetHdc();

                // Copies width×height pixels from the control's device context at its origin into
                // the bitmap at 0,0.
                Gdi.BitBlt(hdc, 0, 0, control.Width, control.Height, destinationDeviceContext, 0, 0, (int)Gdi.TernaryRasterOperations.SrcCopy);
            }
            finally
            {
                // Each handle is released only if it was obtained, since the second GetHdc may
                // fail after the first succeeds.
                if (hdc != IntPtr.Zero)
                {
                    graphicsFromBitmap.ReleaseHdc(hdc);
                }

                if (destinationDeviceContext != IntPtr.Zero)
                {
                    graphicsFromControl.ReleaseHdc(destinationDeviceContext);
                }
            }
        }

        /// <summary>
        /// Only the snapshot bitmap is released; the cover control is disposed when it is removed.
        /// </summary>
        public void Dispose()
        {
            m_bitmap?.Dispose();
        }
    }
}
