/*
 * Holds a project's schematics keyed by id, plus a case-insensitive name-to-id index, and behaves
 * as an immutable value: Add, Remove and Rename copy both dictionaries through State, edit the
 * copies with the static AddInternal and RemoveInternal helpers, and return a new collection,
 * leaving the receiver's maps untouched. When several schematics share a name, only one is
 * reachable by name; the others stay in the id map and a warning is logged. Lookups that miss
 * return null or Layer2Id.Empty rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Core.Interfaces;
using NLog;

namespace Melnotro.Sch.Core.Design.Project;

public class SchematicsCollection : ISchematicsCollection
{
    private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

    private readonly IReadOnlyDictionary<Layer2Id, SchematicData> schematics;

    private readonly IReadOnlyDictionary<string, Layer2Id> schematicNameToId;

    public IEnumerable<Layer2Id> Ids => schematics.Keys;

    public IEnumerable<SchematicData> Values => schematics.Values;

    public SchematicsCollection()
    {
        schematics = new Dictionary<Layer2Id, SchematicData>();
        schematicNameToId = new Dictionary<string, Layer2Id>(StringComparer.OrdinalIgnoreCase);
    }

    public SchematicsCollection(IEnumerable<SchematicData> initSchematics)
    {
        var intSchematics = new Dictionary<Layer2Id, SchematicData>();
        var intSchematicNameToId = new Dictionary<string, Layer2Id>(StringComparer.OrdinalIgnoreCase);

        foreach (var schematic in initSchematics)
        {
            AddInternal(intSchematics, intSchematicNameToId, schematic);
        }

        schematics = intSchematics;
        schematicNameToId = intSchematicNameToId;
    }

    /// <summary>
    /// Takes over an already edited pair of dictionaries without copying them.
    /// </summary>
    private SchematicsCollection(
        (Dictionary<Layer2Id, SchematicData> schematics, Dictionary<string, Layer2Id> schematicNameToId) schematics)
    {
        this.schematics = schematics.schematics;
        this.schematicNameToId = schematics.schematicNameToId;
    }

    public SchematicData Get(Layer2Id schematicId)
    {
        schematics.TryGetValue(schematicId, out var schematic);
        return schematic;
    }

    /// <summary>
    /// An unknown name resolves to Layer2Id.Empty, which is then looked up by id.
    /// </summary>
    public SchematicData Get(string schematicName)
    {
        return Get(GetId(schematicName));
    }

    public Layer2Id GetId(string schematicName)
    {
        return schematicNameToId.TryGetValue(schematicName, out var schematicId)
            ? schematicId
            : Layer2Id.Empty;
    }

    private static void AddInternal(Dictionary<Layer2Id, SchematicData> intSchematics,
        Dictionary<string, Layer2Id> intSchematicNameToId, SchematicData schematic)
    {
        // Dictionary.Add throws on a duplicate id, so the same id cannot be added twice; names, in
        // contrast, may repeat.
        intSchematics.Add(schematic.Id, schematic);
        // The first schematic registered under a name keeps the name mapping; later ones with the
        // same name are indexed only by id.
        if (intSchematicNameToId.ContainsKey(schematic.GetName()))
        {
            Logger.Warn("Project {0} contains several schematics named {1}", schematic.GetProject().ProjectFilePath,
                schematic.GetName());
            return;
        }
                
        intSchematicNameToId.Add(schematic.GetName(), schematic.Id);
    }
            
    public SchematicsCollection Add(SchematicData schematic)
    {
        var state = State();
        AddInternal(state.schematics, state.schematicNameToId, schematic);

        return new SchematicsCollection(state);
    }

    private static void RemoveInternal(Dictionary<Layer2Id, SchematicData> intSchematics,
        Dictionary<string, Layer2Id> intSchematicNameToId, SchematicData schematic)
    {
        intSchematics.Remove(schematic.Id);

        var schematicName = schematic.GetName();
        // The name entry is dropped only when it points at this schematic; if another schematic
        // owns the name, the index is left alone.
        if (intSchematicNameToId.TryGetValue(schematicName, out var schematicId) && schematicId.Equals(schematic.Id))
        {
            intSchematicNameToId.Remove(schematicName);

            // Hands the name to a remaining schematic with the same name, if any. Example: A1 and
            // A2 are both named Main and the index maps Main to A1; removing A1 leaves Main mapped
            // to A2.
            var sch = intSchematics.Values.FirstOrDefault(sch =>
                sch.GetName().Equals(schematicName, StringComparison.OrdinalIgnoreCase));
            if (sch != null)
            {
                intSchematicNameToId[schematicName] = sch.Id;
            }
        }
    }

    public SchematicsCollection Remove(Layer2Id schematicId, out bool removed)
    {
        if (schematics.TryGetValue(schematicId, out var schematic))
        {
            removed = true;

            var state = State();
            RemoveInternal(state.schematics, state.schematicNameToId, schematic);

            return new SchematicsCollection(state);
        }
                
        // An unknown id returns this instance unchanged with removed set to false.
        removed = false;
        return this;
    }

    public SchematicsCollection Rename(Layer2Id schematicId, string newSchematicPath)
    {
        var schematic = Get(schematicId);
        if (schematic == null)
        {
            return this;
        }
                
        var state = State();
        // RemoveInternal looks up the name entry by the schematic's name at the time of the call,
        // so it runs before SetFilePath, and AddInternal re-registers the schematic afterwards.
        RemoveInternal(state.schematics, state.schematicNameToId, schematic);

        schematic.SetFilePath(newSchematicPath);
        AddInternal(state.schematics, state.schematicNameToId, schematic);

        return new SchematicsCollection(state);
    }
            
    public bool Contains(Layer2Id schematicId)
    {
        return schematics.ContainsKey(schematicId);
    }

    public bool TryGet(Layer2Id schematicId, out SchematicData schematic)
    {
        schematic = Get(schematicId);
        return schematic != null;
    }
            
    public bool Contains(string schematicName)
    {
        return schematicNameToId.ContainsKey(schematicName);
    }

    public bool TryGetId(string schematicName, out Layer2Id schematicId)
    {
        schematicId = GetId(schematicName);
        return !schematicId.Equals(Layer2Id.Empty);
    }

    public IEnumerable<string> GetFilesPaths()
    {
        return schematics.Values.Select(sch => sch.GetFilePath());
    }

    /// <summary>
    /// Returns fresh copies of both dictionaries, the name map rebuilt with the same
    /// case-insensitive comparer, so edits never reach this instance's maps; the casts rely on both
    /// fields holding Dictionary instances, as every constructor sets them.
    /// </summary>
    private (Dictionary<Layer2Id, SchematicData> schematics, Dictionary<string, Layer2Id> schematicNameToId) State()
    {
        return (new Dictionary<Layer2Id, SchematicData>((Dictionary<Layer2Id, SchematicData>)schematics),
            new Dictionary<string, Layer2Id>((Dictionary<string, Layer2Id>)schematicNameToId, StringComparer.OrdinalIgnoreCase));
    }
}
