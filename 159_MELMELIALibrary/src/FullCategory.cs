/*
 * A category bound to a library, which supplies its library id and looks up its files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Library.DataAccess;

namespace MELMELIA.Library
{
	internal class FullCategory : Category
	{
		private readonly XJEaseLibrary m_library;

		public override Guid LibraryId => m_library.Id;

		public override IEnumerable<LibraryFile> Files
		{
			get
			{
				// Id 0 marks a category with no stored record, so no query is made and the result
				// is empty.
				if (Id == 0)
				{
					return Enumerable.Empty<LibraryFile>();
				}

				return m_library.GetFilesInCategory(Id);
			}
		}

		public FullCategory(XJEaseLibrary lib, string name) : base(name)
		{
			m_library = lib;
		}
	}
}
