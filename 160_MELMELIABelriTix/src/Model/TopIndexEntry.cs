/*
 * A top-level index entry that holds child entries. Children whose text matches, ignoring case
 * under the current culture, are merged rather than listed twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;

namespace MELMELIA.BelriTix.Model
{
	internal class TopIndexEntry : IndexEntry
	{
		private List<ChildIndexEntry>	m_children;

		public IEnumerable<ChildIndexEntry> Children => m_children ?? Enumerable.Empty<ChildIndexEntry>();

		public TopIndexEntry(string text, in IndexTargets targets) : base(text, in targets)
		{
		}

		public void Add(ChildIndexEntry child)
		{
			// The list is created on the first Add; until then Children is empty.
			if (m_children == null)
				m_children = new List<ChildIndexEntry> { child };
			else
			{
				int		matchIndex = m_children.FindIndex(c => string.Equals(c.Text, child.Text, StringComparison.CurrentCultureIgnoreCase));

				if (matchIndex < 0)
					m_children.Add(child);
				else
					m_children[matchIndex] = m_children[matchIndex].Combine(child);
			}
		}

		public TopIndexEntry Combine(TopIndexEntry other)
		{
			// A new entry is built and neither input is changed. The other entry's text is not
			// used, and children from both sides are merged through Add.
			TopIndexEntry			newEntry = new TopIndexEntry(Text, Targets.Combine(other.Targets));

			foreach (ChildIndexEntry child in Children.Concat(other.Children))
				newEntry.Add(child);
			return newEntry;
		}
	}
}
