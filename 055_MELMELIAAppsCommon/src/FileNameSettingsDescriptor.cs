using MELMELIA.Common;
using System;
using MELMELIA.IO;

namespace MELMELIA.AppsCommon
{
    /// <summary>
    /// FileNameSettingsDescriptor is an abstract base class for all device settings in which there
    /// is a FileDescriptor such as Logic, Test and Passive.
    /// </summary>
    public abstract class FileNameSettingsDescriptor : DeviceSettingsDescriptor
    {
        public MelmeliaFile Filename { get; }

        /// <summary>
        /// Throws if Filename is null, although the constructor and Equals both accept a null
        /// Filename.
        /// </summary>
        public string FileDisplayName => Filename.ProjectFileName;

        /// <summary>
        /// Creates a FileNameSettingsDescriptor with the specified settings.
        /// </summary>
        /// <param name="device"> The device. </param>
        /// <param name="filename"> The name of the file. </param>
        /// <param name="type"> The type of device. </param>
        /// <param name="deviceNote"> The note to attach to the device. </param>
        protected FileNameSettingsDescriptor(
            DeviceDescriptor device,
            MelmeliaFile filename,
            DeviceSettingsType type,
            string deviceNote)
            : base(device, type, deviceNote)
        {
            Filename = filename;
        }

        public override string ToString()
        {
            // Appends the file name in quotes to the base text.
            return $"{base.ToString()} \"{Filename}\"";
        }

        /// <summary>
        /// Equal only to another file-based descriptor with the same Filename, then the base fields
        /// must match too.
        /// </summary>
        public override bool Equals(DeviceSettingsDescriptor other)
        {
            FileNameSettingsDescriptor otherI = other as FileNameSettingsDescriptor;
            if (otherI == null)
            {
                return false;
            }

            // Two null file names count as equal; with a null here, the reference comparison
            // avoids calling Equals on null.
            if ((Filename == null)
                ? (Filename != otherI.Filename)
                : !Filename.Equals(otherI.Filename))
            {
                return false;
            }

            return base.Equals(other);
        }
    }
}
