/*
 * Builds a category tree from slash-separated paths and reuses nodes already created. Ids and sort
 * orders come from the database for stored paths. Top-level nodes are kept for enumeration, and
 * stored leaf nodes are indexed by id for lookup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Library.DataAccess;

namespace MELMELIA.Library
{
	internal class CategoryCache<T> : IEnumerable<Category> where T : Category
	{
		private readonly IQueryDatabase m_db;
		private readonly Func<string, T> m_constructor;
		private readonly List<T> m_topLevel = new List<T>();
		private readonly Dictionary<long, T> m_all = new Dictionary<long, T>();

		public CategoryCache(IQueryDatabase db, Func<string, T> constructor)
		{
			m_db = db;
			m_constructor = constructor;
		}

		internal T this[long id]
		{
			get
			{
				// Gives null for an unknown id, including a node created only as an intermediate
				// step of a path.
				if (!m_all.TryGetValue(id, out var category))
				{
					return default(T);
				}
				return category;
			}
		}

		public T Add(string path)
		{
			// An empty path yields one empty-named part.
			string[] parts = path.Split(new[] { '/' });
			if (parts.Length == 0)
			{
				throw new ArgumentException("Invalid category path");
			}

			var tier = m_topLevel as IEnumerable<T>;
			T category = null;
			var currentPath = string.Empty;

			foreach (string part in parts)
			{
				var parent = category;
				// For "A/B", "A" is matched among the top-level nodes, then "B" among A's children
				// of type T.
				category = tier.FirstOrDefault(cat => cat.Name == part);
				if (currentPath.Length > 0)
				{
					currentPath += "/";
				}
				currentPath += part;

				if (category == null)
				{
					long id = 0;
					int sortOrder = 0;

					// The lookup uses the full path so far, e.g. "A/B"; a path not in the database
					// keeps id 0 and sort order 0.
					CategoryEntity existingCategoryInfo = m_db.FindCategoryByName(currentPath);
					if (existingCategoryInfo != null)
					{
						id = existingCategoryInfo.Id;
						sortOrder = existingCategoryInfo.SortOrder;
					}

					category = m_constructor(part);

					// Setting Parent appends the node to the parent's children, which makes it
					// visible to the next tier's search.
					category.Parent = parent;
					category.Id = id;
					category.SortOrder = sortOrder;

					if (parent == null)
					{
						m_topLevel.Add(category);
					}
				}

				tier = category.SubCategories.OfType<T>();
			}

			// Only a stored leaf is indexed by id; adding the same stored path twice throws on the
			// duplicate key.
			if (category.Id != 0)
			{
				m_all.Add(category.Id, category);
			}

			return category;
		}

		public void Clear()
		{
			// Both the top level and the id index are cleared.
			m_topLevel.Clear();
			m_all.Clear();
		}

		public IEnumerator<Category> GetEnumerator()
		{
			return m_topLevel.Cast<Category>().GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
