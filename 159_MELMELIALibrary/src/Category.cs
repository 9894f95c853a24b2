/*
 * Represents one node in a category tree. A node's parent can be set only once, and setting it
 * also adds the node to the parent's child list. The path is built by walking up through named
 * parents. Subclasses supply the library id and the files.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.Library
{
	public abstract class Category
	{
		private Category m_parent;

		public abstract Guid LibraryId { get; }

		protected internal long Id { get; set; }

		protected internal Category Parent
		{
			get
			{
				return m_parent;
			}
			set
			{
				// Assigning any parent a second time throws, even the same one; assigning null
				// first leaves the node free to take a parent later.
				if (m_parent != null)
				{
					throw new InvalidOperationException("Can't change the parent of a category");
				}

				m_parent = value;

				if (value != null)
				{
					m_parent.ChildCollection.Add(this);
				}
			}
		}

		internal string Path
		{
			get
			{
				// A parent with a null name is skipped, so with an unnamed root, "A" then "B"
				// gives "A/B".
				if (Parent?.Name != null)
				{
					return Parent.Path + "/" + Name;
				}
				else
				{
					return Name;
				}
			}
		}

		public string Name { get; }
		public bool IsTopLevelLibraryCategory => string.IsNullOrEmpty(Path);
		public int SortOrder { get; internal set; }

		public IEnumerable<Category> SubCategories => ChildCollection.AsEnumerable().Sort();
		public abstract IEnumerable<LibraryFile> Files { get; }

		internal List<Category> ChildCollection { get; } = new List<Category>();

		protected Category(string name)
		{
			Name = name;
		}

		public override string ToString()
		{
			return Name + " (" + Path + ")";
		}
	}
}
