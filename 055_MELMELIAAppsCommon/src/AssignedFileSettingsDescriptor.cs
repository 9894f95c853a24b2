using System;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.Library;

namespace MELMELIA.AppsCommon
{
    /// <summary>
    /// A file-based categorisation whose file may come from a library (Test and Passive): records the
    /// library the file was taken from, or Guid.Empty for a file from disk.
    /// </summary>
    public abstract class AssignedFileSettingsDescriptor : FileNameSettingsDescriptor
    {
        /// <summary>Where the assigned file came from.</summary>
        public enum FileOrigin
        {
            FromDisk,
            FromLibraryNotModified,
            FromLibraryModified,
            // The earlier model's name for a library file used as it is.
            Library = FromLibraryNotModified,
        }

        public Guid LibraryId { get; }

        protected AssignedFileSettingsDescriptor(DeviceDescriptor device, MelmeliaFile filename, DeviceSettingsType type, string deviceNote)
            : base(device, filename, type, deviceNote)
        {
            LibraryId = Guid.Empty;
        }

        /// <summary>The library file is assigned under its own name in the board's directory.</summary>
        protected AssignedFileSettingsDescriptor(DeviceDescriptor device, LibraryFile libFile, MELMELIA.IO.IIoContext brdIo, DeviceSettingsType type, string deviceNote)
            : base(device, new MelmeliaFile(libFile.FileName, libFile.Type.Convert(), brdIo.BaseContext), type, deviceNote)
        {
            LibraryId = libFile.LibraryId;
        }

        /// <summary>Copy with, where given, another device or file.</summary>
        protected AssignedFileSettingsDescriptor(AssignedFileSettingsDescriptor other, DeviceDescriptor newDevice, MelmeliaFile filename)
            : base(newDevice ?? other.Device, filename ?? other.Filename, other.Type, other.DeviceNote)
        {
            LibraryId = other.LibraryId;
        }
    }
}
