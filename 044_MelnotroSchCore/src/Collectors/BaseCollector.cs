/*
 * Keeps, for one schematic id, a case-insensitive map from a text to the ids of the objects that
 * carry it. Subclasses change the map only through TryAdd and TryRemove. These fire a callback
 * only when a text gains its first id or loses its last one, so a listener hears about names, not
 * about each id.
 */
using System;
using System.Collections.Generic;

namespace Melnotro.Sch.Core.Collectors
{
	public abstract class BaseCollector
	{
		public Design.Layer2Id SchematicId { get; }
		/// <summary>
		/// Texts are compared ignoring case, so "VCC" and "vcc" share one entry and one id list.
		/// </summary>
		private readonly Dictionary<string, List<Design.Layer2Id>> occurrences = new Dictionary<string, List<Design.Layer2Id>>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// One shared empty list is returned for unknown names, so GetOccurrences never returns
		/// null.
		/// </summary>
		private static readonly IReadOnlyList<Design.Layer2Id> EmptyIds = new List<Design.Layer2Id>().AsReadOnly();

		protected BaseCollector(Design.Layer2Id schematicId)
		{
			SchematicId = schematicId;
		}

		protected BaseCollector(BaseCollector collector)
		{
			SchematicId = collector.SchematicId;
			foreach (var pair in collector.occurrences)
			{
				// Each list is copied, so adding or removing ids in the copy leaves the source
				// collector's lists as they were.
				occurrences.Add(pair.Key, new List<Design.Layer2Id>(pair.Value));
			}
		}

		public IReadOnlyDictionary<string, List<Design.Layer2Id>> Occurrences => this.occurrences;

		public IReadOnlyList<Design.Layer2Id> GetOccurrences(string name)
		{
			if (occurrences.TryGetValue(name, out var occurrence))
			{
				return occurrence;
			}

			return EmptyIds;
		}

		protected void TryAdd(string text, Design.Layer2Id id, Action<string> newOccurrenceAction)
		{
			if (!occurrences.TryGetValue(text, out var idsWithSameText))
			{
				occurrences.Add(text, idsWithSameText = new List<Design.Layer2Id>());
				// The callback runs once per new text, after the empty list is stored and before
				// the first id is added.
				newOccurrenceAction(text);
			}

			idsWithSameText.Add(id);
		}

		protected void TryRemove(string text, Design.Layer2Id id, Action<string> removedOccurrenceAction)
		{
			if (occurrences.TryGetValue(text, out var idsWithSameText))
			{
				// TryAdd does not skip duplicates and List.Remove drops one match, so an id added
				// twice must be removed twice before the text goes.
				idsWithSameText.Remove(id);
				if (idsWithSameText.Count == 0)
				{
					occurrences.Remove(text);
					removedOccurrenceAction(text);
				}
			}
		}
	}
}
