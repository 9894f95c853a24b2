using System;

using MELMELIA.Collections;
using MELMELIA.IO;

namespace MELMELIA.AppsCommon
{
	/// <summary>
	/// A class which uniquely identifies a file by path (case insensitively), so you can double-check whether a <see cref="FileWatcher.ChangeInfo"/> is related to an intended file.
	/// </summary>
	/// <remarks>Deprecated: pass <see cref="MelmeliaFile"/> instances directly around instead, since you don't often need the absolute path these days...</remarks>
	public class WatchedFileInfo : IHasKey, IEquatable<WatchedFileInfo>
	{
		/// <summary>
		/// The absolute path of the file.
		/// </summary>
		public string Path { get; }

		/// <summary>
		/// The absolute path of the file (alias of Path).
		/// </summary>
		public string Key => Path;

		public MelmeliaFileType Type { get; }

		public WatchedFileInfo( MelmeliaFile file )
		{

			// Relative project file names are resolved to absolute paths, so Path is absolute for
			// instances built from a MelmeliaFile.
			if(!file.ProjectFileName.IsAbsolute())
				Path = file.GetAbsolutePath();
			else
				Path = file.ProjectFileName;

			Type = file.Type;
		}

		public WatchedFileInfo( string fullPath, MelmeliaFileType type )
		{
			Path = fullPath;
			Type = type;
		}

		/// <summary>
		/// Equality needs both the path, compared by PathsEqual, and the type to match, while the
		/// hash uses only the path through PathComparer, so equal instances hash alike.
		/// </summary>
		public bool Equals( WatchedFileInfo? other ) => other is not null && other.Path.PathsEqual(Path) && other.Type == Type;
		public override bool Equals( object? obj ) => Equals(obj as WatchedFileInfo);
		public override int GetHashCode() => PathUtils.PathComparer.GetHashCode(Path);
	}
}
