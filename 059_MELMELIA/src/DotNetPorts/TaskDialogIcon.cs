using System;
using System.Drawing;
using MELMELIA.Win32;

namespace MELMELIA.DotNetPorts
{
    /// <summary>
    /// Icon given either as a handle or as one of the shared predefined values. Only instances
    /// built from a Bitmap own their handle.
    /// </summary>
    public class TaskDialogIcon : TaskDialogControl, IDisposable
    {
        /// <summary>
        ///     The error shield icon that appears in the task dialog.
        /// </summary>
        public static readonly TaskDialogIcon Error = new(new IntPtr(65534));

        /// <summary>
        ///     Information icon that appears in the task dialog.
        /// </summary>
        public static readonly TaskDialogIcon Information = new(new IntPtr(65533));

        /// <summary>
        ///     No icon is displayed.
        /// </summary>
        public static readonly TaskDialogIcon None = new(IntPtr.Zero);

        /// <summary>
        ///     The Windows logo shield that appears in the task dialog.
        /// </summary>
        public static readonly TaskDialogIcon Shield = new(new IntPtr(65532));

        /// <summary>
        ///     The blue bar-colored shield icon that appears in the task dialog.
        /// </summary>
        public static readonly TaskDialogIcon ShieldBlueBar = new(new IntPtr(65531));

        /// <summary>
        ///     The red bar-colored shield icon that appears in the task dialog.
        /// </summary>
        public static readonly TaskDialogIcon ShieldErrorRedBar = new(new IntPtr(65529));

        /// <summary>
        ///     The gray bar-colored shield icon that appears in the task dialog.
        /// </summary>
        public static readonly TaskDialogIcon ShieldGrayBar = new(new IntPtr(65527));

        /// <summary>
        ///     The green bar-colored shield icon that appears in the task dialog.
        /// </summary>
        public static readonly TaskDialogIcon ShieldSuccessGreenBar = new(new IntPtr(65528));

        /// <summary>
        ///     The yellow bar-colored shield icon that appears in the task dialog.
        /// </summary>
        public static readonly TaskDialogIcon ShieldWarningYellowBar = new(new IntPtr(65530));

        /// <summary>
        ///     The warning icon that appears in the task dialog.
        /// </summary>
        public static readonly TaskDialogIcon Warning = new(new IntPtr(65535));

        private bool m_iconRequiresDisposal;
        private bool m_disposed;

        /// <summary>
        ///     Creates a new instance of <see cref="TaskDialogIcon" /> with the given <paramref name="image" />.
        /// </summary>
        /// <param name="image">The <see cref="Bitmap" />.</param>
        public TaskDialogIcon(Bitmap image)
            : this(image.GetHicon()) {
            m_iconRequiresDisposal = true;
            UseHIcon = true;
        }

        /// <summary>
        ///     Creates a new instance of <see cref="TaskDialogIcon" /> with the given <paramref name="icon" />.
        /// </summary>
        /// <param name="icon">The <see cref="Icon" />.</param>
        public TaskDialogIcon(Icon icon)
            : this(icon.Handle)
            => UseHIcon = true;

        /// <summary>
        ///     Creates a new instance of <see cref="TaskDialogIcon" /> with the given <paramref name="iconHandle" />.
        /// </summary>
        /// <param name="iconHandle">The icon handle.</param>
        public TaskDialogIcon(IntPtr iconHandle)
            => IconHandle = iconHandle;

        /// <summary>
        ///     Gets the icon handle.
        /// </summary>
        public IntPtr IconHandle { get; }

        internal bool UseHIcon { get; }

        public void Dispose()
            => Dispose(true);

        /// <summary>
        /// Can be called again safely. The DestroyIcon result is discarded, and m_disposed is set
        /// whether or not it succeeded.
        /// </summary>
        private void Dispose(bool disposing) {
            if (!m_disposed)
            {
                if (m_iconRequiresDisposal)
                {
                    _ = User.DestroyIcon(IconHandle);
                }

                m_disposed = true;
            }
        }
    }
}
