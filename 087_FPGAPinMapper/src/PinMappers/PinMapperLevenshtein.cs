/*
 * Pairs still-unpaired pins with still-unpaired external records by edit distance between the pin
 * name and the record's pin-name field. For every source pin it finds the nearest record, then
 * pairs only the pins whose nearest distance equals the smallest one found, so a single call can
 * leave close but not best matches unpaired.
 */
using FPGA.PinMapper.PinInfoDataStorage;
using FPGA.PinMapper.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FPGA.PinMapper.PinMappers
{
    class PinMapperLevenshtein : PinMapperBase
    {
        /// <summary>
        /// Dynamic programming: matrix[x, y] is the edit distance between the first x characters of
        /// str1 and the first y of str2, so "pin" and "pan" give 1 (one substitution).
        /// </summary>
        static int LevenshteinDistance(string str1, string str2)
        {
            if (str1 == null) throw new ArgumentNullException(nameof(str1));
            if (str2 == null) throw new ArgumentNullException(nameof(str2));

            var matrix = new int[str1.Length + 1, str2.Length + 1];

            for (var x = 0; x <= str1.Length; x++)
                matrix[x, 0] = x;

            for (var y = 0; y <= str2.Length; y++)
                matrix[0, y] = y;

            for (var x = 1; x <= str1.Length; x++)
            {
                for (var y = 1; y <= str2.Length; y++)
                {
                    var cost = (str1[x - 1] == str2[y - 1]) ? 0 : 1;
                    // Takes the cheapest of deletion, insertion, or substitution, where
                    // substitution costs 0 if the characters are equal.
                    matrix[x, y] = Math.Min(
                        Math.Min(
                            matrix[x - 1, y] + 1,
                            matrix[x, y - 1] + 1),
                        matrix[x - 1, y - 1] + cost);
                }
            }

            return matrix[str1.Length, str2.Length];
        }

        internal override int Run(IEnumerable<PinRecordViewModel> pins, PinTable externalData, PinMap map)
        {
            if (externalData.PinNameField==null) return 0;
            var externalPinNameField = externalData.PinNameField.FieldIndex;
            // Longest names come first; this order decides which pin wins when two share the same
            // nearest record, since the earlier one is paired and the record is cleared.
            var sourcePins = pins.Where(p => map.GetPairFor(p) == null)
                .OrderByDescending(p => p.Pin?.Name?.Length ?? 0).ToArray();
            if (sourcePins.Length==0) return 0;
            var destExternalPins = externalData.Records.Where(r => map.GetPairFor(r) == null)
                .OrderByDescending(r => r[externalPinNameField]?.Length ?? 0).ToArray();
            if (destExternalPins.Length == 0) return 0;
            // Each slot starts at int.MaxValue with index -1, meaning no candidate; a pin keeps
            // that if every record name is null.
            var items = sourcePins.Select(s => (distance: int.MaxValue, index: -1)).ToArray();

            // Searching similarities:
            for (var i = 0; i < sourcePins.Length; i++)
            {
                var sourceName = sourcePins[i].Pin.Name;
                for (var j = 0; j < destExternalPins.Length; j++)
                {
                    var destName = destExternalPins[j][externalPinNameField];
                    if (destName == null) continue;
                    var distance = LevenshteinDistance(sourceName, destName);
                    // Strict less-than keeps the first record at the smallest distance, which by
                    // the ordering above has the longest name.
                    if (distance < items[i].distance)
                    {
                        items[i] = (distance, j);
                    }
                }
            }
            
            // Calculating min distance:
            var distanceMin = items.Min(d => d.distance);

            // Register pair for pin connection
            var count = 0;
            for (var i=0; i<items.Length; i++)
            {
                var item = items[i];
                // index >= 0 excludes pins that never saw a candidate (distanceMin can then be
                // int.MaxValue); the record null check stops a second pin taking a record already
                // paired in this loop.
                if (item.distance == distanceMin
                 && item.index >= 0
                 && sourcePins[i] != null
                 && destExternalPins[item.index] != null)
                {
                    map.AddPair(sourcePins[i], destExternalPins[item.index]);
                    count++;

                    // Removing pin from pool
                    sourcePins[i] = null;
                    destExternalPins[item.index] = null;
                }
            }

            return count;
        }
    }
}
