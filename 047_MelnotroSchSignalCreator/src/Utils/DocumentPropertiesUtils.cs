/*
 * Derives per-instance document properties for a schematic placed in a hierarchy: its sheet
 * number, and a physical document number made of a base DocumentNumber parameter plus a dotted
 * path of channel indices. The indices path is built recursively, with the parent level computed
 * first, and each level asks GetChannelIndex which repeat channel the sheet symbol at the bottom
 * of the path represents. Sheet numbers prefer an annotation recorded for the file and path over
 * the schematic's own value.
 */
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.SignalCreator.Extensions;
using Melnotro.Sch.SignalCreator.Project;
using RT_SchDataModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Sch.SignalCreator.Utils

{
  public static class DocumentPropertiesUtils
  {
    public static string GetCorrectSheetNumber(SchematicData schematicData, HierarchyPath hierarchyPath)
    {
      // An annotation stored for this file at this hierarchy path takes precedence over the sheet
      // number stored in the schematic.
      if (schematicData.GetProject().Owner.Annotations.TryGetSheetNumberAnnotation(schematicData.GetFileName(), hierarchyPath, out string sheetNumber))
        return sheetNumber;
      return schematicData.GetSheetNumber();
    }

    public static string GetPhysicalDocumentNumber(
      SchematicData schematic,
      HierarchyPath hierarchyPath,
      ProjectStructure structure,
      Core.Interfaces.ISchematicsCollection schematics)
    {
      // Stays empty when no parameter is named DocumentNumber in any case; the first match wins.
      string empty = string.Empty;
      ISchDataSheet schData = schematic.SchData;
      foreach (ISchDataParameter parameter in SchematicUtils.GetObjectsSafe<ISchDataParameter>(new Func<int>(schData.Count), new Func<int, ISchDataObject>(schData.GetAt)))
      {
        if (string.Equals(parameter.GetName(), "DocumentNumber", StringComparison.OrdinalIgnoreCase))
        {
          empty = parameter.GetText() ?? string.Empty;
          break;
        }
      }
      string physicalDocumentNumber = CalculatePhysicalSheetsIndicesPath(schematic, hierarchyPath, structure, schematics);
      // An empty or asterisk base yields only the indices path, or null when that is empty too;
      // otherwise the base and path are joined by a dot. Example: base "A12" with path "2.3" gives
      // "A12.2.3"; base "*" with path "" gives null.
      return empty.Length == 0 || empty.IsAsterisk() ? (physicalDocumentNumber.Length == 0 ? (string) null : physicalDocumentNumber): (physicalDocumentNumber.Length == 0 ? empty : empty + "." + physicalDocumentNumber);
    }

    public static string CalculatePhysicalSheetsIndicesPath(
      SchematicData schematic,
      HierarchyPath hierarchyPath,
      ProjectStructure structure,
      Core.Interfaces.ISchematicsCollection schematics)
    {
      string indicesPath = string.Empty;
      // The bottom entry of the path names the schematic holding the placing sheet symbol; when
      // Get returns null no parent prefix is computed and the recursion stops.
      SchematicData parentSchematic = schematics.Get(hierarchyPath.GetBottomSchematicId());
      if (parentSchematic != null)
        indicesPath = CalculatePhysicalSheetsIndicesPath(parentSchematic, hierarchyPath.MoveUp(), structure, schematics);
      int channelIndex = GetChannelIndex(schematic, parentSchematic, hierarchyPath, structure);
      // Not a repeat channel yet below the top level: fall back to the symbol's one-based local
      // index.
      if (channelIndex == 0 && !hierarchyPath.Equals(HierarchyPath.Empty))
      {
        channelIndex = hierarchyPath.GetBottomLocalIndex() + 1;
        // The fallback is dropped when no ancestor contributed an index and the parent has at most
        // one sheet symbol naming this schematic, so a single plain placement adds no number,
        // while two symbols naming the same sheet keep indices 1 and 2.
        if (indicesPath.Length == 0 && parentSchematic != null && parentSchematic.GetSheetSymbols(true).Count<SheetSymbol>((Func<SheetSymbol, bool>) (sheetSymbol => ((IEnumerable<string>) sheetSymbol.GetSymbolSchematicNames()).Any<string>((Func<string, bool>) (schematicName => schematicName.Equals(schematic.GetName(), StringComparison.OrdinalIgnoreCase))))) <= 1)
          channelIndex = 0;
      }
      // A level with no positive index yields an empty path.
      if (channelIndex <= 0)
        return string.Empty;
      // Example: prefix "1" and index 3 give "1.3"; with no prefix the result is just "3".
      return indicesPath.Length == 0 ? channelIndex.ToString() : string.Format("{0}.{1}", (object) indicesPath, (object) channelIndex);
    }

    public static int GetChannelIndex(
      SchematicData schematic,
      HierarchyPath hierarchyPath,
      ProjectStructure structure,
      Core.Interfaces.ISchematicsCollection schematics)
    {
      return DocumentPropertiesUtils.GetChannelIndex(schematic, schematics.Get(hierarchyPath.GetBottomSchematicId()), hierarchyPath, structure);
    }

    private static int GetChannelIndex(
      SchematicData schematic,
      SchematicData parentSchematic,
      HierarchyPath hierarchyPath,
      ProjectStructure structure)
    {
      // A null parent, or no sheet symbol under the path's bottom id, gives 0.
      SheetSymbol sheetSymbol = parentSchematic?.GetObject<SheetSymbol>(hierarchyPath.GetBottomId());
      if (sheetSymbol != null)
      {
        string designator = sheetSymbol.GetDesignator();
        Core.Model.ChannelsNames channelsNames = Core.Model.ChannelsNames.Create(designator, sheetSymbol.Id, structure.GetSchematicEntry(schematic.Id));
        // Only repeated symbols yield a channel index; the path's bottom designator is matched
        // case-insensitively against the expanded channel names.
        if (channelsNames.IsRepeat)
        {
          List<string> list = channelsNames.GetNames().ToList<string>();
          string bottomDesignator = hierarchyPath.GetBottomDesignator();
          for (int index = 0; index < list.Count; ++index)
          {
            if (list[index].Equals(bottomDesignator, StringComparison.OrdinalIgnoreCase))
            {
              // The first channel maps to 1; later positions map through RepeatsNames.GetValue for
              // the designator.
              if (index != 0)
                return Core.Model.RepeatsNames.Create(designator).GetValue(index);
              return 1;
            }
          }
        }
      }
      // No repeat or no matching channel name yields 0, which CalculatePhysicalSheetsIndicesPath
      // treats as no channel.
      return 0;
    }
  }
}
