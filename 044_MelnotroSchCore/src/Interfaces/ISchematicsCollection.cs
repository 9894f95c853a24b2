/*
 * Gives access to SchematicData keyed either by Layer2Id or by schematic name, and maps names to
 * ids. Contains, TryGet and TryGetId let callers probe before calling Get or GetId, and
 * GetFilesPaths lists file paths.
 */
using Melnotro.Sch.Core.Design;
using System.Collections.Generic;

namespace Melnotro.Sch.Core.Interfaces
{
    public interface ISchematicsCollection
    {
        IEnumerable<Layer2Id> Ids { get; }
        IEnumerable<SchematicData> Values { get; }

        SchematicData Get(Layer2Id schematicId);
        SchematicData Get(string schematicName);
        Layer2Id GetId(string schematicName);

        bool Contains(Layer2Id schematicId);
        bool TryGet(Layer2Id schematicId, out SchematicData schematic);

        bool Contains(string schematicName);
        bool TryGetId(string schematicName, out Layer2Id schematicId);

        IEnumerable<string> GetFilesPaths();
    }
}
