/*
 * Base description of a file stored in a library, holding its metadata, version and category.
 * Subclasses supply the contents, checksum, part numbers, includes and history. It can be built
 * from a database row and turned back into an entity that carries the contents for saving.
 */
using System;
using System.Collections.Generic;
using MELMELIA.Library.DataAccess;
using MELMELIA.Preamble;
using MELMELIA.ProjectClasses;

namespace MELMELIA.Library
{
	public abstract class LibraryFile
	{
		public string FileName { get; }
		public string Name { get; }
		public long CategoryId { get; internal set; }
		public string Description { get; internal set; }
		public Version CompatibilityVersion { get; internal set; }
		public FileType Type { get; internal set; }
		public Version Version { get; set; }
		public abstract IEnumerable<string> PartNumbers { get; }
		public Guid LibraryId { get; set; }

		public abstract IEnumerable<LibraryFile> IncludeFilesInSameLibrary { get; }
		public abstract byte[] Contents { get; }
		public abstract string CheckSum { get; }
		public abstract IEnumerable<ChangeLogEntry> History { get; }

		protected LibraryFile(string filename, string name, string description, Version compatVersion, FileType type, long categoryId, Version version)
		{
			FileName = filename;
			Name = name;
			Description = description;
			CompatibilityVersion = compatVersion;
			Type = type;
			CategoryId = categoryId;
			Version = version;
		}

		protected LibraryFile(string filename, string name, string description, Version compatVersion, FileType type, long categoryId, Version version, Guid libraryId) : this(filename, name, description, compatVersion, type, categoryId, version)
		{
			LibraryId = libraryId;
		}

		/// <summary>
		/// This constructor doesn't set LibraryId, so it stays Guid.Empty until assigned.
		/// </summary>
		internal LibraryFile(FileEntity row) : this(row.FileName, row.DeviceName, row.Description, row.Compatibility, row.Type, row.CategoryId, row.Version)
		{
		}

		/// <summary>
		/// A missing compatibility version is stored as the base compatibility version; the
		/// checksum and contents are read from the subclass's abstract members at this point.
		/// </summary>
		internal FileWithContentEntity ToEntity()
		{
			return new FileWithContentEntity
			{
				FileName = FileName,
				CategoryId = CategoryId,
				DeviceName = Name,
				Type = Type,
				Description = Description,
				Version = Version,
				Compatibility = CompatibilityVersion ?? ((CompatVersion)XJEaseCompatVersion.Base).Version,
				Checksum = CheckSum,
				Content = Contents,
			};
		}

		public override string ToString()
		{
			// Produces text such as "part.xml v1.2".
			return String.Format("{0} v{1}", FileName, Version);
		}
	}
}
