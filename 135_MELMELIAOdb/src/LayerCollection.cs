using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.Odb
{
	/// <summary>
	/// An ordered collection of <see cref="Layer"/>s which can be looked up by name or enumerated in the layer order.
	/// </summary>
	public class LayerCollection : IEnumerable<Layer>
	{
		/// <summary>
		/// Lookups ignore case, and Add throws on a duplicate name. indexOrder records insertion
		/// order to break ties between equal rows.
		/// </summary>
		private readonly Dictionary<string, (int indexOrder, Layer layer)> m_layers = new Dictionary<string, (int indexOrder, Layer layer)>(StringComparer.OrdinalIgnoreCase);
		private int m_indexCounter;

		public Layer this[string name] => m_layers.TryGetValue(name, out var value) ? value.layer : null;

		public bool Contains(string name) => m_layers.ContainsKey(name);

		internal void Add(Layer layer)
		{
			// The counter never decreases, even after Remove, so insertion order stays unique.
			m_layers.Add(layer.Name, (m_indexCounter++, layer));
		}

		internal void Remove(string name)
		{
			m_layers.Remove(name);
		}

		/// <summary>
		/// Enumeration sorts by row and then by insertion order, so layers sharing a row keep the
		/// order they were added in.
		/// </summary>
		public IEnumerator<Layer> GetEnumerator() => m_layers.Values
			.OrderBy(i => i.layer.Row)
			.ThenBy(i => i.indexOrder)
			.Select(i => i.layer)
			.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
