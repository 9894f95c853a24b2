using System;
using System.IO;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Models;
using Melnotro.VersionControl.InversionOfControl;
using RT_ClientServerInterface;

namespace Melnotro.VersionControl.Contracts
{
    /// <summary>
    /// Process-wide service locator of the Version Control plug-in.
    /// </summary>
    public static class IoC
    {
        public static DependencyContainer Container { get; private set; } = new DependencyContainer();
    }

    /// <summary>
    /// Registers the implementations that live in the contracts assembly.
    /// </summary>
    public static class Bootstrapper
    {
        public static void Initialize(DependencyContainer container)
        {
            container
                .Register<ICommandState, CommandState>()
                .Register<IVcsCommandData, VcsCommandData>();
        }
    }
}

namespace Melnotro.VersionControl.Contracts
{
    public static class ImageExtensions
    {
        /// <summary>The bitmap as a frozen WPF image (PNG-encoded), usable from any thread.</summary>
        public static System.Windows.Media.Imaging.BitmapImage ToBitmapImage(this System.Drawing.Bitmap bitmap)
        {
            using (var memory = new MemoryStream())
            {
                bitmap.Save(memory, System.Drawing.Imaging.ImageFormat.Png);
                memory.Position = 0;
                var image = new System.Windows.Media.Imaging.BitmapImage();
                image.BeginInit();
                image.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                image.StreamSource = memory;
                image.EndInit();
                image.Freeze();
                return image;
            }
        }
    }
}

namespace Melnotro.VersionControl.Contracts.Models.Helpers
{
    /// <summary>
    /// Marks a class as the implementation of a component type; IsDefault marks the one to use
    /// when there are several.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ComponentAttribute : Attribute
    {
        public Type ComponentType { get; set; }
        public bool IsDefault { get; set; }
    }

    /// <summary>
    /// Path comparisons as the file system does them (case-insensitive, either separator).
    /// </summary>
    public static class FileHelpers
    {
        /// <summary>True when both paths name the same file; null or empty paths never match.</summary>
        public static bool IsSameFile(this string path1, string path2)
        {
            if (string.IsNullOrEmpty(path1) || string.IsNullOrEmpty(path2))
            {
                return false;
            }

            return string.Equals(Normalize(path1), Normalize(path2), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Like IsSameFile, but a trailing separator does not matter.</summary>
        public static bool IsSameFolder(this string path1, string path2)
        {
            if (string.IsNullOrEmpty(path1) || string.IsNullOrEmpty(path2))
            {
                return false;
            }

            return string.Equals(Normalize(path1).TrimEnd(Path.DirectorySeparatorChar), Normalize(path2).TrimEnd(Path.DirectorySeparatorChar), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The path with one trailing directory separator.</summary>
        public static string WithSlash(this string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return path;
            }

            return path.EndsWith(Path.DirectorySeparatorChar.ToString()) || path.EndsWith(Path.AltDirectorySeparatorChar.ToString())
                ? path
                : path + Path.DirectorySeparatorChar;
        }

        private static string Normalize(string path)
        {
            return path.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
        }
    }
}

namespace Melnotro.VersionControl.Contracts.Enumerations.Notification
{
    /// <summary>
    /// Codes of the file notifications the services broadcast (the host's VCS notification codes).
    /// </summary>
    public static class NotificationType
    {
        public const int Refresh = 2;                       // VCSStatusChanged
        public const int VCS_NT_FILE_STATUS_CHANGED = 9;    // VCSFileStatusChanged
        public const int VCS_NT_FILE_REVISIONS_CHANGED = 3; // VCSRevisionsChanged
        public const int VCS_NT_FILE_LOCATION_CHANGED = 5;  // VCSLocationInRepositoryChanged
        public const int Delete = 6;                        // VCSFilesDeleted
        public const int FilesDeleted = 6;                  // VCSFilesDeleted
        public const int Revert = 11;                       // VCSDocumentsReverted
    }
}

namespace Melnotro.VersionControl.Contracts.Models.Notification
{
    /// <summary>
    /// A VCS notification broadcast to the host's modules: a code, the files it concerns, other
    /// files, and the VCS project's GUID. Also holds the codes of project-level notifications.
    /// </summary>
    public class VcsNotification : ITypedNotification, IVCSNotification
    {
        public const int Checkout = 7;          // VCSProjectCheckouted
        public const int CheckIn = 14;          // VCSProjectCommited
        public const int Push = 16;             // VCSProjectPushed
        public const int Update = 17;           // VCSProjectUpdated
        public const int RevertToRevision = 19; // VCSProjectRevertedToRevision

        /// <summary>The host's notification type of VCS notifications.</summary>
        public const string VcsNotificationType = "melnotro.dxp.vcs";

        private readonly int code;
        private readonly string fileNames;
        private readonly string fileNamesExt;
        private readonly string projectGuid;

        public VcsNotification(int code, string fileNames, string fileNamesExt, string projectGuid)
        {
            this.code = code;
            this.fileNames = fileNames;
            this.fileNamesExt = fileNamesExt;
            this.projectGuid = projectGuid;
        }

        public int GetNotificationCode()
        {
            return code;
        }

        /// <summary>The file names, one per line.</summary>
        public object GetNotificationData()
        {
            return fileNames;
        }

        public string GetNotificationType()
        {
            return VcsNotificationType;
        }

        public string GetFileNames()
        {
            return fileNames;
        }

        public IVCSNotification.IVCSStatusCode GetCode()
        {
            return (IVCSNotification.IVCSStatusCode)code;
        }

        public string GetFileNamesExt()
        {
            return fileNamesExt;
        }

        public string GetProjectGuid()
        {
            return projectGuid;
        }
    }
}

namespace Melnotro.VersionControl.Contracts
{
    /// <summary>
    /// Passes the host's VCS notifications (optionally of one code) to a callback.
    /// </summary>
    public class VcsNotificationHandler : DXP.FilteredNotificationHandler<IVCSNotification>
    {
        public VcsNotificationHandler(DXP.NotificationHandlerCallback<IVCSNotification> handler)
            : base(handler)
        {
            WithType(Models.Notification.VcsNotification.VcsNotificationType);
        }
    }
}

namespace Melnotro.VersionControl.Contracts
{
    /// <summary>
    /// The product's small icons by name. The image files are not in the code base: every icon is
    /// a blank 16x16 placeholder.
    /// </summary>
    public static class Icons
    {
        public static System.Windows.Media.Imaging.BitmapImage GetSmallIcon(string name, object size)
        {
            var blank = System.Windows.Media.Imaging.BitmapSource.Create(16, 16, 96, 96, System.Windows.Media.PixelFormats.Bgra32, null, new byte[16 * 16 * 4], 16 * 4);
            var encoder = new System.Windows.Media.Imaging.PngBitmapEncoder();
            encoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(blank));
            using (var memory = new MemoryStream())
            {
                encoder.Save(memory);
                memory.Position = 0;
                var image = new System.Windows.Media.Imaging.BitmapImage();
                image.BeginInit();
                image.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                image.StreamSource = memory;
                image.EndInit();
                image.Freeze();
                return image;
            }
        }
    }
}
