/*
 * Maps FileType to MelmeliaFileType and back, and marks which library file types count as
 * includes.
 */
using System;
using MELMELIA.IO;

namespace MELMELIA.Library
{
	public static class FileTypeExtensions
	{
		public static MelmeliaFileType Convert(this FileType fileType)
		{
			switch (fileType)
			{
				case FileType.Device:
					return MelmeliaFileType.Device;
				// AdditionalCode corresponds to ParameterisedDeviceCode; the other three names
				// match directly.
				case FileType.AdditionalCode:
					return MelmeliaFileType.ParameterisedDeviceCode;
				case FileType.Pdd:
					return MelmeliaFileType.PDD;
				case FileType.Module:
					return MelmeliaFileType.Module;
				// Any FileType outside these four cases throws ArgumentException.
				default:
					throw new ArgumentException($"Unrecognised file type: {fileType}");
			}
		}

		/// <summary>
		/// Inverse of the mapping above; any other MelmeliaFileType throws.
		/// </summary>
		public static FileType Convert(this MelmeliaFileType fileType)
		{
			switch (fileType)
			{
				case MelmeliaFileType.Device:
					return FileType.Device;
				case MelmeliaFileType.ParameterisedDeviceCode:
					return FileType.AdditionalCode;
				case MelmeliaFileType.PDD:
					return FileType.Pdd;
				case MelmeliaFileType.Module:
					return FileType.Module;
				default:
					throw new ArgumentException($"Cannot convert '{fileType}' to {nameof(FileType)}");
			}
		}

		public static bool IsInclude(this FileType fileType)
		{
			// Additional code and modules are includes; devices and PDD files are not.
			return fileType == FileType.AdditionalCode
				|| fileType == FileType.Module;
		}
	}
}
