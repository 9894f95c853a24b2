/*
 * Holds the target URIs of one index entry, storing a lone URI in a field and only allocating a
 * list when there are two or more. Count and enumeration read whichever field is set, so a default
 * struct acts as an empty set. Combine merges two sets and drops duplicate URIs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;

namespace MELMELIA.BelriTix.Model
{
	internal readonly struct IndexTargets : IEnumerable<Uri>
	{
		readonly Uri			m_single;
		readonly List<Uri>		m_multiple;

		public int Count
		{
			get
			{
				if (m_multiple != null)
					return m_multiple.Count;
				else if (m_single != null)
					return 1;
				else
					return 0;
			}
		}

		public IndexTargets(IEnumerable<Uri> uris)
		{
			// The sequence is read again by Single or ToList below, so it must yield the same
			// items each time.
			int count = uris.Count();
			switch (count)
			{
			case 0:
				m_single = null;
				m_multiple = null;
				break;
			case 1:
				m_single = uris.Single();
				m_multiple = null;
				break;
			default:
				m_single = null;
				// Example: three URIs go into the list, m_single stays null, and Count returns 3.
				m_multiple = uris.ToList();
				break;
			}
		}

		public IndexTargets(params Uri[] uris) : this(uris.AsEnumerable())
		{
		}

		public IndexTargets Combine(in IndexTargets other)
		{
			// If either side is empty, the other is returned as is and nothing is copied.
			if (Count == 0)
				return other;
			else if (other.Count == 0)
				return this;
			else
				return new IndexTargets(Enumerable.Concat(this, other).Distinct());
		}

		public override string ToString() => this.StringJoin(",");

		public IEnumerator<Uri> GetEnumerator()
		{
			IEnumerable<Uri>	enumerable;

			if (m_multiple != null)
				enumerable = m_multiple;
			else if (m_single != null)
				enumerable = m_single.Singleton();
			else
				enumerable = Enumerable.Empty<Uri>();
			return enumerable.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
