/*
 * Decides whether a named power object is local to a schematic, meaning at least one of its
 * occurrences has its pin connected, among the connection's active pins, to a pin owned by a Port.
 * The public IsLocal looks up the schematic by id, runs the private static check and caches the
 * answer per name and schematic id.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Extensions;
using Melnotro.Sch.Core.Interfaces;
using System.Collections.Concurrent;
using System.Linq;

namespace Melnotro.Sch.SignalCreator.Signals
{
    public class LocalPowerObjectsCollector
    {
        private readonly ISchematicsCollection schematics;

        /// <summary>
        /// Entries are only added, never removed, so an answer stays fixed for this collector's
        /// lifetime.
        /// </summary>
        private readonly ConcurrentDictionary<(string, Layer2Id), bool> localPowerObjects;

        public LocalPowerObjectsCollector(ISchematicsCollection schematics)
        {
            this.schematics = schematics;
            this.localPowerObjects = new ConcurrentDictionary<(string, Layer2Id), bool>();
        }

        private static bool IsLocal(string powerObjectName, SchematicData schematic)
        {
            var powerObjects = schematic.GetPowerObjectsCollector().GetOccurrences(powerObjectName);

            foreach (var powerObjectId in powerObjects)
            {
                var powerObject = schematic.GetObject<PowerObject>(powerObjectId);
                var pin = powerObject.GetPin();
                var connectionId = pin.GetConnectionId();

                var connection = schematic.GetConnectionLink(connectionId);
                var activePins = connection.GetConnectedPinsActive(schematic);
                // Stops at the first occurrence that reaches a Port; a name with no occurrences
                // yields false.
                var isLocal = activePins.Any(x => x.OwnerObject is Port);
                if (isLocal) return true;
            }

            return false;
        }

        public bool IsLocal(string powerObjectName, Layer2Id schematicId)
        {
            var key = (powerObjectName, schematicId);
            if (!localPowerObjects.TryGetValue(key, out var isLocal))
            {
                var schematic = schematics.Get(schematicId);
                isLocal = IsLocal(powerObjectName, schematic);
                // Two threads missing together may both compute; TryAdd keeps the first, and each
                // returns its own value.
                this.localPowerObjects.TryAdd(key, isLocal);
            }
            return isLocal;
        }
    }
}
