/*
 * Models a sheet symbol that refers to one or more child schematics through a semicolon-separated
 * file name and keeps its sheet entries as pins of the base container. The constructor parses the
 * raw file string once into file names and display names; the symbol also tracks connected blanket
 * ids and lazily caches whether its designator is a repeat name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Data.Design.Schematic;
using Melnotro.Sch.Data.Design.Schematic.RegionPrimitive;
using RT_SchDataModel;

namespace Melnotro.Sch.Core.Design;

public class SheetSymbol : EntryContainer
{
    public new ISchDataSheetSymbol SchData => base.SchData as ISchDataSheetSymbol;

    private readonly string designator;
    private readonly string schematicFileName;
    private readonly List<string> schematicFileNames = new();
    private readonly List<string> schematicNames = new();
    private readonly int index;
    /// <summary>
    /// Null until IsRepeat first runs; the result is then cached.
    /// </summary>
    private bool? isRepeat;
    private List<Layer2Id> blanketsIds = new();

    public SheetSymbol(Layer2Id id, string designator, string schematicFileName, int index) : base(id)
    {
        this.designator = designator;
        this.schematicFileName = schematicFileName;
        this.index = index;

        // Duplicates are removed case-insensitively before trimming, and empty pieces are skipped,
        // so "a;;b" gives two files.
        var files = schematicFileName.Split(';').Distinct(StringComparer.OrdinalIgnoreCase);
        foreach (var f in files)
        {
            var fileName = f.Trim();
            if (fileName.Length == 0) continue;

            schematicFileNames.Add(fileName);
            // A name reported as a schematic document loses its extension and any other name is
            // kept as written, so both lists stay index-aligned.
            schematicNames.Add(fileName.IsSchematicDocument()
                ? fileName.GetFileNameWithoutExtension()
                : fileName);
        }
    }

    public SheetSymbol(Layer2Id id, string designator, string schematicFileName, int index,
        List<SheetEntry> sheetEntries) : this(id, designator, schematicFileName, index)
    {
        foreach (var sheetEntry in sheetEntries)
        {
            AddSheetEntry(sheetEntry);
        }
    }

    public SheetSymbol(SheetSymbol sheetSymbol) : base(sheetSymbol)
    {
        designator = sheetSymbol.designator;
        schematicFileName = sheetSymbol.schematicFileName;
        schematicFileNames = sheetSymbol.schematicFileNames;
        schematicNames = sheetSymbol.schematicNames;
        index = sheetSymbol.index;
        isRepeat = sheetSymbol.isRepeat;
        // Blanket ids go into this instance's own list, and each sheet entry is rebuilt through
        // its copy constructor before being added.
        blanketsIds.AddRange(sheetSymbol.blanketsIds);

        foreach (var sheetEntry in sheetSymbol.GetSheetEntries())
        {
            AddSheetEntry(new SheetEntry(sheetEntry));
        }
    }

    public string GetDesignator()
    {
        return designator;
    }

    public string GetSymbolSchematicFileNameRaw()
    {
        return schematicFileName;
    }

    public IReadOnlyList<string> GetSymbolSchematicFileNames()
    {
        return schematicFileNames;
    }

    public IReadOnlyList<string> GetSymbolSchematicNames()
    {
        return schematicNames;
    }

    public int GetIndex()
    {
        return index;
    }

    public bool IsRepeat()
    {
        // Evaluated once through MultipleNames.IsRepeatName and stored in isRepeat.
        return isRepeat ??= MultipleNames.IsRepeatName(designator, out _, out _, out _);
    }

    public bool IsMultiSheetSymbol()
    {
        // True only when parsing yielded two or more distinct file names.
        return schematicFileNames.Count > 1;
    }

    public IReadOnlyList<Layer2Id> GetBlanketsIds()
    {
        return blanketsIds;
    }

    public void ConnectBlanket(Layer2Id blanketId)
    {
        // Keeps each blanket id at most once.
        if (blanketsIds.Contains(blanketId))
        {
            return;
        }

        blanketsIds.Add(blanketId);
    }

    public bool DisconnectBlanket(Layer2Id blanketId)
    {
        return blanketsIds.Remove(blanketId);
    }

    /// <summary>
    /// Hands the current list to the caller and starts a fresh empty one, so the returned list is
    /// no longer changed by this symbol.
    /// </summary>
    public List<Layer2Id> DisconnectBlankets()
    {
        var result = blanketsIds;
        blanketsIds = new List<Layer2Id>();
        return result;
    }

    public IEnumerable<SheetEntry> GetSheetEntries()
    {
        foreach (var pinBase in GetPinsBase(false))
        {
            // The cast throws if the container holds a pin that is not a SheetEntry.
            yield return (SheetEntry)pinBase;
        }
    }

    public void AddSheetEntry(SheetEntry sheetEntry)
    {
        AddPinBase(sheetEntry);
    }

    public void RemoveSheetEntry(Layer2Id sheetEntryId)
    {
        RemovePinBase(sheetEntryId);
    }

    public override string GetName()
    {
        return designator;
    }

    public override void Accept(ISchObjectVisitor visitor)
    {
        visitor.Visit(this);
    }
}
