/*
 * Stores included library files keyed by file name, with lookup, removal and replacement all going
 * through that name. An indexer lookup on an absent name returns null rather than throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MELMELIA.Collections;
using MELMELIA.IO;

namespace MELMELIA.ProjectClasses
{
	public class IncludedLibraryFileCollection : IEnumerable<IncludedLibraryFile>
	{
		public IncludedLibraryFile this[string filename]
		{
			get
			{
				if (!m_files.TryGetValue(filename, out var value))
					return null;

				return value;
			}
		}

		public void Add(IncludedLibraryFile file)
			=> m_files.Add(file);
		/// <summary>
		/// Removing by key first lets a file replace an existing entry with the same name, even one
		/// with a different version or checksum.
		/// </summary>
		public void AddOrReplace(IncludedLibraryFile file)
		{
			this.m_files.RemoveKey(file.FileName);
			this.Add(file);
		}
		public void AddRange(IEnumerable<IncludedLibraryFile> files)
			=> this.m_files.AddRange(files);
		public void Remove(string filename)
			=> this.m_files.RemoveKey(filename);
		public bool Contains(IncludedLibraryFile file)
			=> this.m_files.Contains(file);

		private readonly FilenameKeyCollection<IncludedLibraryFile> m_files = new FilenameKeyCollection<IncludedLibraryFile>();

		public IEnumerator<IncludedLibraryFile> GetEnumerator()
			=> this.m_files.GetEnumerator();

		/// <summary>
		/// The non-generic enumerator just wraps the generic one, so both enumerate the same files
		/// in the same order.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
			=> (IEnumerator)this.GetEnumerator();
	}
}
