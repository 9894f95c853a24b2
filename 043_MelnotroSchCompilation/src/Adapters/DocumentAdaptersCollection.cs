/*
 * Builds and indexes adapters for every schematic in a project: one logical adapter per schematic,
 * and one physical adapter for each hierarchy path that schematic appears at. The constructor does
 * all the collection, so the lookup methods only have data once it returns. Each logical adapter
 * collects and sorts its own physical adapters, and then the flat physical list is sorted as a
 * whole. Logical adapters can be found by file path, file name or unique id, all compared ignoring
 * case. Physical adapters are found by schematic id plus hierarchy path.
 */
using System;
using System.Collections.Generic;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;

namespace Melnotro.Sch.Compilation.Adapters;

internal class DocumentAdaptersCollection
{
    /// <summary>
    /// Keyed by full file path. Add throws if two schematics have paths that are equal ignoring
    /// case.
    /// </summary>
    private readonly Dictionary<string, DocumentLogicalAdapter> docsLogicalPathsMap =
        new Dictionary<string, DocumentLogicalAdapter>(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Keyed by file name alone. When two schematics share a name, the first one collected keeps
    /// the entry and later ones are not reachable by name.
    /// </summary>
    private readonly Dictionary<string, DocumentLogicalAdapter> docsLogicalNamesMap =
        new Dictionary<string, DocumentLogicalAdapter>(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Same first-wins rule as the name map. A later schematic with an equal unique id is only
    /// reachable by path.
    /// </summary>
    private readonly Dictionary<string, DocumentLogicalAdapter> docsLogicalUniqueIdsMap =
        new Dictionary<string, DocumentLogicalAdapter>(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Keyed by the schematic id and hierarchy path together, so one schematic used at several
    /// paths gets one entry per path.
    /// </summary>
    private readonly Dictionary<HierarchyObjId, DocumentPhysicalAdapter> docsPhysicalMap =
        new Dictionary<HierarchyObjId, DocumentPhysicalAdapter>();

    /// <summary>
    /// Ordered by schematic id rather than by the order in which projectData.Schematics yields
    /// them.
    /// </summary>
    public SortedList<Layer2Id, DocumentLogicalAdapter> DocumentsLogical { get; } =
        new SortedList<Layer2Id, DocumentLogicalAdapter>();

    public List<DocumentPhysicalAdapter> DocumentsPhysical { get; } = new List<DocumentPhysicalAdapter>();

    public DocumentAdaptersCollection(ProjectData projectData, ProjectHierarchies hierarchies,
        ProjectAdapter projectOwner)
    {
        CollectDocuments(projectData, hierarchies, projectOwner);
    }

    private void CollectDocuments(ProjectData projectData, ProjectHierarchies hierarchies, ProjectAdapter projectOwner)
    {
        foreach (var schematicData in projectData.Schematics.Values)
        {
            var docLogicalAdapter = CollectDocumentLogical(schematicData, projectOwner);
            // A schematic with no hierarchy paths still gets a logical adapter, but that adapter
            // has no physical adapters.
            foreach (var hierarchyPath in hierarchies.GetAllHierarchy(schematicData.Id))
            {
                CollectDocumentPhysical(schematicData, hierarchyPath, projectOwner, docLogicalAdapter);
            }

            // Sorting happens only after every path of this schematic has been added to the
            // logical adapter.
            docLogicalAdapter.SortDocumentPhysicalAdapters();
        }

        // For SourceDocuments iteration we need to PhysicalDocuments to be sorted by HierarchyPath
        DocumentsPhysical.Sort(DocumentPhysicalAdapter.Compare);
    }

    private DocumentLogicalAdapter CollectDocumentLogical(SchematicData schematicData, ProjectAdapter projectOwner)
    {
        var docLogicalAdapter =
            new DocumentLogicalAdapter(Layer3Id.Create(), projectOwner, schematicData);
        // Add throws if two schematics share the same id.
        DocumentsLogical.Add(schematicData.Id, docLogicalAdapter);

        var docLogicalPath = schematicData.GetFilePath();
        docsLogicalPathsMap.Add(docLogicalPath, docLogicalAdapter);

        var docLogicalName = docLogicalPath.GetFileName();
        // Because the map ignores case, names such as "Top" and "TOP" count as one key, and only
        // the first is stored.
        if (!docsLogicalNamesMap.ContainsKey(docLogicalName))
        {
            docsLogicalNamesMap.Add(docLogicalName, docLogicalAdapter);
        }

        //Only first instance!
        var docLogicalUniqueId = schematicData.GetUniqueId();
        if (!docsLogicalUniqueIdsMap.ContainsKey(docLogicalUniqueId))
        {
            docsLogicalUniqueIdsMap.Add(docLogicalUniqueId, docLogicalAdapter);
        }

        return docLogicalAdapter;
    }

    private void CollectDocumentPhysical(SchematicData schematicData, HierarchyPath hierarchyPath,
        ProjectAdapter projectOwner, DocumentLogicalAdapter documentLogicalAdapter)
    {
        var docPhysicalAdapter =
            new DocumentPhysicalAdapter(Layer3Id.Create(), projectOwner, schematicData, hierarchyPath,
                documentLogicalAdapter);
        DocumentsPhysical.Add(docPhysicalAdapter);
        // Add throws if the same schematic id and path pair is collected twice.
        docsPhysicalMap.Add(new HierarchyObjId(schematicData.Id, hierarchyPath), docPhysicalAdapter);

        //OwnerLogicalDocument
        // (LogicalDocument contains PhysicalDocuments with the same GetSchematic
        documentLogicalAdapter.AddDocumentPhysicalAdapter(docPhysicalAdapter);
    }

    public bool TryGetDocumentLogicalByPath(string docLogicalAdapterPath, out DocumentLogicalAdapter docLogicalAdapter)
    {
        // The null guard is needed because Dictionary.TryGetValue throws ArgumentNullException on
        // a null key. The same applies to the next two lookups.
        if (docLogicalAdapterPath is null)
        {
            docLogicalAdapter = null;
            return false;
        }

        return docsLogicalPathsMap.TryGetValue(docLogicalAdapterPath, out docLogicalAdapter);
    }

    public bool TryGetDocumentLogicalByName(string docLogicalAdapterName, out DocumentLogicalAdapter docLogicalAdapter)
    {
        if (docLogicalAdapterName is null)
        {
            docLogicalAdapter = null;
            return false;
        }

        return docsLogicalNamesMap.TryGetValue(docLogicalAdapterName, out docLogicalAdapter);
    }

    public bool TryGetDocumentLogicalByUniqueId(string docLogicalAdapterUniqueId,
        out DocumentLogicalAdapter docLogicalAdapter)
    {
        if (docLogicalAdapterUniqueId is null)
        {
            docLogicalAdapter = null;
            return false;
        }

        return docsLogicalUniqueIdsMap.TryGetValue(docLogicalAdapterUniqueId, out docLogicalAdapter);
    }

    public bool TryGetDocumentPhysical(HierarchyObjId docPhysicalHId, out DocumentPhysicalAdapter docPhysicalAdapter)
    {
        return docsPhysicalMap.TryGetValue(docPhysicalHId, out docPhysicalAdapter);
    }
}
