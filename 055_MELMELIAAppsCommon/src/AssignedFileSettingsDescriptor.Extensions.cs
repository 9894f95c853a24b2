/*
 * Works out where an assigned file came from and fetches its library details. Both public methods
 * share one lookup: find the board named by the descriptor's device through the query device, then
 * ask that board for the library file with the descriptor's filename. GetFileOrigin compares
 * checksums only when that lookup finds a library file.
 */
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon
{
	public static class AssignedFileSettingsDescriptorExtensions
	{
		public static AssignedFileSettingsDescriptor.FileOrigin GetFileOrigin(this AssignedFileSettingsDescriptor settingsDescriptor, IQueryDeviceController queryDevice)
		{
			IncludedLibraryFile libFile = GetLibraryFile(settingsDescriptor, queryDevice);

			// No board or library file was found, so the origin rests on LibraryId alone: any
			// non-empty id still reports FromLibraryNotModified, and only an empty id means
			// FromDisk.
			if (libFile == null)
			{
				// File origin is from somewhere other than a library file
				return settingsDescriptor.LibraryId == System.Guid.Empty
					? AssignedFileSettingsDescriptor.FileOrigin.FromDisk
					: AssignedFileSettingsDescriptor.FileOrigin.FromLibraryNotModified;
			}

							bool? libraryAndFileMatch = queryDevice.DoesChecksumMatch(
				settingsDescriptor.Filename,
				libFile.Checksum,
								null);

							// A null checksum result is treated like a match, so only a definite
							// false gives FromLibraryModified.
							return (libraryAndFileMatch ?? true) ? AssignedFileSettingsDescriptor.FileOrigin.FromLibraryNotModified : AssignedFileSettingsDescriptor.FileOrigin.FromLibraryModified;
		}

		public static LibraryFileInfo GetLibraryFileInfo(this AssignedFileSettingsDescriptor settingsDescriptor, IQueryDeviceController queryDevice)
		{
			IncludedLibraryFile libFile = GetLibraryFile(settingsDescriptor, queryDevice);

			return queryDevice.GetLibraryFileInfo(settingsDescriptor.Filename, libFile, null);
		}

		private static IncludedLibraryFile GetLibraryFile(this AssignedFileSettingsDescriptor settingsDescriptor, IQueryDeviceController queryDevice)
		{
			Board board = queryDevice.GetBoard(settingsDescriptor.Device.BoardName);

			return board?.GetLibraryFile(settingsDescriptor.Filename);
		}
	}
}
