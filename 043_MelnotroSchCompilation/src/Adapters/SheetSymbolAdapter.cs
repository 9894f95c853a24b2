/*
 * Presents a schematic sheet symbol at one hierarchy path as a workspace object: its designators,
 * child sheet documents, sheet entries and parameters. Parameters are collected on first use and
 * kept in sorted order. Sheet entries arrive through AddSheetEntry and are only ordered once the
 * caller invokes SortSheetEntries. The owner document is resolved on every call through the
 * supplied delegate, using the schematic id and hierarchy path. The symbol file names are computed
 * on first request and cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Compilation.AdaptersUtils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Utils;
using Melnotro.Sch.DataModel;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using RT_Workspace;
using RT_SchDataModel;
using Rt_Schematic;

namespace Melnotro.Sch.Compilation.Adapters;

public class SheetSymbolAdapter : BaseAdapter, ISheetSymbol
{
    private readonly HierarchyPath hierarchyPath;
    private readonly ProjectData projectData;
    private readonly string logicalDesignator;
    private readonly string physicalDesignator;
    /// <summary>
    /// Kept by reference, so later changes to the caller's list show through DM_ChildSheet and
    /// DM_ChildSheetCount.
    /// </summary>
    private readonly List<DocumentAdapter> childDocuments;
    private readonly List<NetItemSheetEntryAdapter> sheetEntries = new List<NetItemSheetEntryAdapter>();
    /// <summary>
    /// Maps a schematic id and hierarchy path to the document that owns this symbol.
    /// DM_OwnerDocument calls it each time rather than storing the result.
    /// </summary>
    private readonly Func<Layer2Id, HierarchyPath, DocumentAdapter> ownerDocumentProvider;
    private readonly Lazy<IReadOnlyList<ParameterAdapter>> parameters;

    //Lazy binding to avoid creating libPath/componentName strings when UDN not used. Right no UDN no needed in minimal compilation.
    private LibraryUpdatePartOptionsAdapter libraryUpdatePartOptionsAdapter;
    private string sheetSymbolFileName;
    private string rawSheetSymbolFileName;

    public Melnotro.Sch.Core.Design.SheetSymbol SheetSymbol { get; }
    public bool IsRepeat { get; }

    public SheetSymbolAdapter(Layer3Id id, Melnotro.Sch.Core.Design.SheetSymbol sheetSymbol, HierarchyPath hierarchyPath, ProjectData projectData,
        string logicalDesignator, string physicalDesignator, List<DocumentAdapter> childDocuments, bool isRepeat, Func<Layer2Id, HierarchyPath, DocumentAdapter> ownerDocumentProvider) :
        base(id)
    {
        this.SheetSymbol = sheetSymbol;
        this.hierarchyPath = hierarchyPath;
        this.projectData = projectData;
        this.logicalDesignator = logicalDesignator;
        this.physicalDesignator = physicalDesignator;
        this.childDocuments = childDocuments;
        this.ownerDocumentProvider = ownerDocumentProvider;
        // Lazy defers CollectParameters until the first parameter query. In its default
        // thread-safe mode it runs the collection at most once.
        this.parameters = new Lazy<IReadOnlyList<ParameterAdapter>>(CollectParameters);
        this.IsRepeat = isRepeat;
    }

    private IReadOnlyList<ParameterAdapter> CollectParameters()
    {
        var parameters = new List<ParameterAdapter>();
        CollectParametersFromSchDataContainer(parameters, SheetSymbol.SchData, projectData, SheetSymbol.GetSchematic(projectData), hierarchyPath);
        // Sorted so that DM_Parameters indexes follow ParameterAdapter.Compare order rather than
        // collection order.
        parameters.Sort(ParameterAdapter.Compare);
        return parameters;
    }

    internal override IDMObjectType ObjectType()
    {
        return IDMObjectType.eSheetSymbol;
    }

    internal void AddSheetEntry(NetItemSheetEntryAdapter sheetEntry)
    {
        sheetEntries.Add(sheetEntry);
    }

    internal void SortSheetEntries()
    {
        // Until this runs, DM_SheetEntries returns entries in the order they were added.
        sheetEntries.Sort(NetItemAdapter.Compare);
    }

    public LibraryUpdatePartOptionsAdapter GetLibraryUpdatePartOptionsAdapter()
    {
        // Created on the first call and reused afterwards.
        return libraryUpdatePartOptionsAdapter ??= new LibraryUpdatePartOptionsAdapter();
    }

    public static int Compare(SheetSymbolAdapter sheetSymbol1, SheetSymbolAdapter sheetSymbol2)
    {
        // The tie-break chain is: base ordering, physical designator, owner document name, symbol
        // index, location, and finally unique id ignoring case. Each step runs only when all
        // earlier ones are equal.
        var compareResult = Compare((BaseAdapter) sheetSymbol1, sheetSymbol2);
        if (compareResult != 0)
        {
            return compareResult;
        }

        compareResult = AlphaNumericComparatorFast.Instance.Compare(sheetSymbol1.DM_PhysicalDesignator(),
            sheetSymbol2.DM_PhysicalDesignator());
        if (compareResult != 0)
        {
            return compareResult;
        }

        compareResult = AlphaNumericComparatorFast.Instance.Compare(sheetSymbol1.DM_OwnerDocumentName(),
            sheetSymbol2.DM_OwnerDocumentName());
        if (compareResult != 0)
        {
            return compareResult;
        }

        compareResult = sheetSymbol1.SheetSymbol.GetIndex() - sheetSymbol2.SheetSymbol.GetIndex();
        if (compareResult != 0)
        {
            return compareResult;
        }

        compareResult = ((SchematicObject) sheetSymbol1.SheetSymbol).Location.CompareTo(((SchematicObject) sheetSymbol2.SheetSymbol).Location);
        if (compareResult != 0)
        {
            return compareResult;
        }

        return string.Compare(((CoreObject) sheetSymbol1.SheetSymbol).GetUniqueId(),
            ((CoreObject) sheetSymbol2.SheetSymbol).GetUniqueId(), StringComparison.OrdinalIgnoreCase);
    }

    public override IParameter DM_Parameters(int argIndex)
    {
        // The first call triggers parameter collection. An index outside 0 to
        // DM_ParameterCount()-1 throws from the list indexer.
        return this.parameters.Value[argIndex];
    }

    public override int DM_ParameterCount()
    {
        return parameters.Value.Count;
    }

    public override string DM_LongDescriptorString()
    {
        return ObjectsDescriptorsUtils.GetSheetSymbolDescriptor(DM_ObjectKindString(), DM_PhysicalDesignator());
    }

    public override string DM_ShortDescriptorString()
    {
        return DM_PhysicalDesignator();
    }

    public override string DM_PrimaryCrossProbeString()
    {
        return DM_LogicalDesignator();
    }

    public override IDocument DM_OwnerDocument()
    {
        // Resolved again on each call, so the result depends on the delegate's current state.
        return ownerDocumentProvider(this.SheetSymbol.GetSchematicId(), hierarchyPath);
    }

    public override string DM_CalculateParameterValue(IParameter argParameter)
    {
        return GetCalculatedParameterValue(argParameter, GetObjectId(), parameters.Value, projectData, SheetSymbol.GetSchematic(projectData), hierarchyPath);
    }

    public override TWorkspaceObjectId DM_ObjectKind()
    {
        return TWorkspaceObjectId.eWO_SheetSymbol;
    }

    public override string DM_GetStringParameterValue(string argParameterName)
    {
        // Returns null when no parameter matches the name.
        return DM_GetParameterByName(argParameterName)?.DM_Value();
    }

    public override IParameter DM_GetParameterByName(string argParameterName)
    {
        // Returns the first parameter whose name matches ignoring case, in sorted order.
        return parameters.Value.FirstOrDefault(p => string.Equals(p.DM_Name(), argParameterName, StringComparison.OrdinalIgnoreCase));
    }

    public override ISchDataObject GetSourceObject()
    {
        return SheetSymbol.SchData;
    }

    public override string GetRuleScope()
    {
        // For example, a physical designator of "U1" gives the scope "InComponentClass('U1')".
        return $"InComponentClass('{DM_PhysicalDesignator()}')";
    }

    public INetItem DM_SheetEntries(int argIndex)
    {
        return sheetEntries[argIndex];
    }

    public int DM_SheetEntryCount()
    {
        return sheetEntries.Count;
    }

    public IDocument DM_ChildSheet(int argIndex)
    {
        return childDocuments[argIndex];
    }

    public int DM_ChildSheetCount()
    {
        return childDocuments.Count;
    }

    public string DM_SheetSymbolFileName()
    {
        // Cached after the first call. If the raw name comes back null, it is looked up again on
        // every call.
        if (sheetSymbolFileName is null)
        {
            // A symbol that is not multi-sheet and has child documents uses the first child's file
            // name; otherwise the name stored on the symbol is used.
            if (childDocuments.Count > 0 && !SheetSymbol.IsMultiSheetSymbol())
            {
                sheetSymbolFileName = childDocuments[0].DM_FileName();
            }
            else
            {
                sheetSymbolFileName = SheetSymbol.GetSymbolSchematicFileNameRaw();
            }
        }

        return UDMUtils.GetValueToReturn(sheetSymbolFileName);
    }

    public string DM_LogicalDesignator()
    {
        return UDMUtils.GetValueToReturn(logicalDesignator);
    }

    public string DM_CalculatedDesignator()
    {
        // Returns null when the logical and physical designators are equal ignoring case. For
        // example, "S1" and "s1" give null, while "S1" and "S1_A" give "S1_A".
        return logicalDesignator.Equals(physicalDesignator, StringComparison.OrdinalIgnoreCase)
            ? null
            : UDMUtils.GetValueToReturn(physicalDesignator);
    }

    public string DM_PhysicalDesignator()
    {
        return UDMUtils.GetValueToReturn(physicalDesignator);
    }

    public string DM_UniqueId()
    {
        return UDMUtils.GetValueToReturn(SheetSymbol.GetUniqueId());
    }

    public string DM_DesignItemID()
    {
        return UDMUtils.GetValueToReturn(SheetSymbol.SchData.GetDesignItemId());
    }

    public string DM_SourceLibraryName()
    {
        return UDMUtils.GetValueToReturn(SheetSymbol.SchData.GetSourceLibraryName());
    }

    public string DM_VaultGUID()
    {
        return UDMUtils.GetValueToReturn(SheetSymbol.SchData.GetVaultGUID());
    }

    public string DM_ItemGUID()
    {
        return UDMUtils.GetValueToReturn(SheetSymbol.SchData.GetItemGUID());
    }

    public string DM_RevisionGUID()
    {
        return UDMUtils.GetValueToReturn(SheetSymbol.SchData.GetRevisionGUID());
    }

    public int DM_SymbolType()
    {
        return (int) SheetSymbol.SchData.GetSymbolType();
    }

    public ISheetSymbol DM_Replicate(IDMObject argDocument)
    {
        // Replication is not supported; this always throws.
        throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_Replicate), this);
    }

    public string DM_RawSheetSymbolFileName()
    {
        if (rawSheetSymbolFileName is null)
        {
            // Differs from DM_SheetSymbolFileName by also requiring the regular symbol type before
            // it will use the child's file name.
            if (childDocuments.Count > 0 && !SheetSymbol.IsMultiSheetSymbol() && SheetSymbol.SchData.GetSymbolType() == TSheetSymbolType.TSheetSymbolType_TRegular)
            {
                rawSheetSymbolFileName = childDocuments[0].DM_FileName();
            }
            else
            {
                rawSheetSymbolFileName = SheetSymbol.GetSymbolSchematicFileNameRaw();
            }
        }

        return UDMUtils.GetValueToReturn(rawSheetSymbolFileName);
    }
}
