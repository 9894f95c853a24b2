using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Common;
using MELMELIA.Library;
using MELMELIA.ProjectClasses;

namespace MELMELIA.DeveloperCommon.BusinessLayer
{
	[Lifetime(Lifetime.Isolated)]
	internal class IncludeFileService : IIncludeFileService
	{
		public IncludeFileService(ILibraryQueryService queryLibrary, ILibraryFileParser libraryFileParser)
		{
			m_queryLibrary = queryLibrary;
			m_libraryFileParser = libraryFileParser;
		}

		/// <summary>
		/// Only device files have includes; any other file type gives an empty result.
		/// </summary>
		public IEnumerable<LibraryFile> GetAllIncludeFiles(MELMELIA.Library.LibraryFile parentFile)
		{
			if (parentFile.Type != FileType.Device)
			{
				yield break;
			}

			DeviceFile parentDeviceFile = m_libraryFileParser.ParseDeviceFile(parentFile, false);

			// A sibling in the parent's own library takes precedence over the Melmelia library;
			// includes found in neither are skipped silently.
			foreach (var deviceInclude in parentDeviceFile.IncludeFiles)
			{
				LibraryFile librarySibling = parentFile.IncludeFilesInSameLibrary
					.FirstOrDefault(x => x.FileName == deviceInclude.FileName);

				if (librarySibling != null)
				{
					yield return librarySibling;
				}
				else
				{
					if (TryGetIncludeFromMelmeliaLibrary(deviceInclude.FileName, out LibraryFile file))
					{
						yield return file;
					}
				}

			}

		}

		/// <summary>
		/// Returns null when the include cannot be found in either library.
		/// </summary>
		public Guid? GetLibraryIdForIncludeFile(Guid deviceFileLibraryId, string filename)
		{
			return GetIncludeFile(deviceFileLibraryId, filename)?.LibraryId;
		}

		public LibraryFile GetIncludeFile(Guid libraryId, string filename)
		{
			// The user library is searched first, so a user copy overrides the Melmelia file of the
			// same name.
			if (TryGetIncludeFromUserLibrary(libraryId, filename, out LibraryFile includeFile) || TryGetIncludeFromMelmeliaLibrary(filename, out includeFile))
			{
				return includeFile;
			}

			return null;
		}

		private bool TryGetIncludeFromMelmeliaLibrary(string includeFilename, out LibraryFile libraryIncludeFile)
		{
			IXJEaseLibrary melmeliaLibrary = m_queryLibrary.GetMelmeliaLibrary();
			libraryIncludeFile = melmeliaLibrary.GetFile(includeFilename);
			return libraryIncludeFile != null;
		}

		private bool TryGetIncludeFromUserLibrary(Guid libraryId, string filename, out LibraryFile includeFile)
		{
			// The Melmelia library is not treated as a user library, so it is not searched twice.
			if (libraryId == LibraryIds.Melmelia)
			{
				includeFile = null;
				return false;
			}

			// An unknown library id gives null here, which counts as not found.
			IXJEaseLibrary fileLibrary = m_queryLibrary.GetLibraryById(libraryId);
			includeFile = fileLibrary?.GetFile(filename);
			return includeFile != null;
		}

		private readonly ILibraryQueryService m_queryLibrary;
		private readonly ILibraryFileParser m_libraryFileParser;
	}
}
