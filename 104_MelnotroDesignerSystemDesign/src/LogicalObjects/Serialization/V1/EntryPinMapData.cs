/*
 * Serialized pin-to-entry links, kept as pairs of pin Id and entry Id. Loading resolves each pair
 * through lookups supplied by the caller, so pins and entries must exist before ToObject runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Serialization.V1
{
  [LogicalItemTypeSerialization("EntryPinMap")]
  internal class EntryPinMapData
  {
    internal static EntryPinMapData FromObject<TEntry>(EntryPinMap<TEntry> obj)
      where TEntry : BaseEntry
    {
      return new EntryPinMapData
      {
        Map = obj.Map.Select(link => new KeyValuePair<int, int>(link.Key.Id, link.Value.Id)).ToArray()
      };
    }

    internal void ToObject<TEntry>(EntryPinMap<TEntry> obj, Func<int, Pin> pinGetter, Func<int, TEntry> entryGetter)
      where TEntry : BaseEntry
    {
      // A null Map, as when no links were stored, leaves the target map unchanged.
      if (Map == null)
      {
        return;
      }

      // For a pair (5, 2), pin 5 and entry 2 are looked up and then linked with SetLink.
      foreach (var link in Map)
      {
        var pin = pinGetter(link.Key);
        var entry = entryGetter(link.Value);
        obj.SetLink(pin, entry);
      }
    }

    public KeyValuePair<int, int>[] Map { get; set; }
  }
}
