/*
 * Collects a sheet's objects into warehouse lists for saving and strips helper objects from those
 * lists after import or export. It also reads a font table into the font manager's ID translator
 * and turns simulation data from an imported component into implementation parameters, netlist
 * text and port maps. Saving runs FillBaseAndAdditionalWarehouses, then AddAutoJunctions. That
 * step takes the junction locations from an event handler or works them out from wire vertices,
 * and CreateAutoJunctions appends one junction per location. AddSimulationParameter rewrites an
 * implementation's Netlist parameter once per field. FinishTranslationOfNetlistParameter then
 * removes the " %P" and " %F" markers those calls leave behind, so it only makes sense after them.
 */
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.DataModel.Events;
using Melnotro.Sch.DataModel.FontManager;
using Melnotro.Sch.DataModel.Iterator;
using Melnotro.Sch.DataModel.Objects;
using RT_SchDataModel;
using Rt_AdvSim;
using Rt_Schematic;
using rt_basic;
using SCHInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Text.RegularExpressions;
using DXP;

namespace Melnotro.Sch.DataModel.ImportExport
{
  public static class SchDataImporterExporterUtils
  {
    #region Constants forSimulation parameters

    private const string SimulationParameterNameEquation    = "Equation";
    private const string SimulationParameterNameNetlist     = "Netlist";
    private const string SimulationParameterNameSpicePrefix = "Spice Prefix";
    private const string SimulationParameterNameValue       = "Value";

    /// <summary>
    /// Placeholder that UpdateComponentLibReferenceAndSimulationImplementation replaces with the
    /// part type, both in model names and in datafile link locations.
    /// </summary>
    private const string IndirectionStringPartType = "<PARTTYPE>";

    /// <summary>
    /// Characters that separate names in an existing port map such as "(A:x), (B:y)"; PinsDelim
    /// below splits the simulation pins text.
    /// </summary>
    private static readonly List<char> PortDelim = new List<char> {'(', ')', ',', ' ', ':'};
    private static readonly List<char> PinsDelim = new List<char> {'[', ',', ']', ':'};

    /// <summary>
    /// Name under which the raw simulation defaults text is stored on a new implementation.
    /// </summary>
    private const string ParameterNameTempSimDefaults = "TempSimDefaults";

    #endregion

    #region Fill warehouses

    /// <summary>
    /// The sheet's objects must be added to the base warehouse before AddAutoJunctions runs,
    /// because it looks up the sheet's index there to use as the owner of every junction it
    /// creates.
    /// </summary>
    public static void FillBaseAndAdditionalWarehouses(ISchDataSheet sheet, IDataModelEventHandler eventHandler, ISchDataObjectList baseWarehouse,
                                                       ISchDataObjectList additionalWarehouse)
    {
      sheet.MoveSpecialObjectsToTop();
      sheet.AddToListForSave(baseWarehouse, additionalWarehouse);
      AddAutoJunctions(sheet, eventHandler, baseWarehouse);
    }

    private static void AddAutoJunctions(ISchDataSheet sheet, IDataModelEventHandler eventHandler, ISchDataObjectList baseWarehouse)
    {
      // If the sheet is not in the base warehouse, there is no owner index, so no junctions are
      // added.
      int sheetIndex = baseWarehouse.IndexOf(sheet);
      if( sheetIndex == -1)
        return;

      if (eventHandler != null)
      {
        var autoJunctionEvent = new SchDataFillAutoJunctionListEvent(sheet);
        // A handler that reports the event as handled supplies the location list; otherwise, or
        // with no handler, the list is computed from the sheet's wires.
        if (eventHandler.HandleEvent((int) SchDataEvents.SchDataEvent_FillAutoJunctionList, autoJunctionEvent))
        {
          CreateAutoJunctions(autoJunctionEvent.GetList(), sheetIndex, baseWarehouse);
          return;
        }
      }

      CreateAutoJunctions(CreateAutoJunctionConnectionList(sheet), sheetIndex, baseWarehouse);
    }

    /// <summary>
    /// Vertex lists are indexed from 1. Each junction is created unlocked, so
    /// ClearBaseWarehouseAfterImport will later drop it as a non-locked junction.
    /// </summary>
    private static void CreateAutoJunctions(ISchDataVertices connectionList, int parentIndex, ISchDataObjectList baseWarehouse)
    {
      int autojunctions = connectionList.Count();
      for (int j = 1; j <= autojunctions; j++)
      {
        var junction = SchDataModel.Instance.CreateDataModelObject(null, TObjectId.eJunction) as ISchDataJunction;
        junction.SetLocation(connectionList.GetLocation(j));
        junction.SetOwnerIndexForSave(parentIndex);
        junction.SetLocked(false);
        baseWarehouse.Add(junction);
      }
    }

    /// <summary>
    /// Gathers every vertex of each wire that is a direct child of the sheet, so several wires
    /// touching one point each add an entry for it.
    /// </summary>
    private static ISchDataVertices CreateAutoJunctionConnectionList(ISchDataSheet sheet)
    {
      var connectionPointsList = new List<TLocation>();
      var iterator = new SchDataIterator(sheet);
      iterator.SetDepth(TLookupDepth.eLookupChildren);
      iterator.AddObjectIdFilter(SchDataConsts.WireObjectSet);
      foreach (var itemObj in iterator)
      {
        var item = itemObj as ISchDataWire;
        if (item != null)
        {
          var vertices = item.GetVertices();
          int vertCount = vertices.Count();
          for (int i = 1; i <= vertCount; i++)
          {
            connectionPointsList.Add(vertices.GetLocation(i));
          }
        }
      }

      // Keeps each location that occurs more than twice under TLocationComparer. For example,
      // three wire vertices at one point give one junction, while two wire ends meeting give none.
      connectionPointsList = connectionPointsList.GroupBy(i => i, new TLocationComparer()).Where(g => g.Count() > 2).Select(j => j.Key).ToList();

      var verticesLocations = new SchDataVertices();
      foreach (var connection in connectionPointsList)
      {
        verticesLocations.Add(connection);
      }
      return verticesLocations;
    }

    /// <summary>
    /// Removed entries are set to null instead of deleted, so the count taken before the loop stays
    /// valid and later items keep their positions. Null entries fall to the default case.
    /// </summary>
    public static void ClearBaseWarehouseAfterImport(ISchDataObjectList baseWarehouse, ISchDataObjectList removedWarehouse = null)
    {
      int baseWarehouseCount = baseWarehouse.Count();
      for (int i = 0; i < baseWarehouseCount; i++)
      {
        ISchDataObject item = baseWarehouse.Get(i);
        void RemoveCurrentItem()
        {
          baseWarehouse.Update(i, null);
          removedWarehouse?.Add(item);
        }

        switch (item?.GetObjectID())
        {
          case TObjectId.eEmbeddedImage:
          case TObjectId.eDesignItemId:
          case TObjectId.eLineBreak:
            RemoveCurrentItem();
            break;
          // Only unlocked junctions are dropped, which includes the ones CreateAutoJunctions adds;
          // locked junctions stay.
          case TObjectId.eJunction:
            if ((item as ISchDataJunction).GetLocked() == false)
              RemoveCurrentItem();
            break;
          // The four helper parameter names are matched case-insensitively; other parameters stay.
          case TObjectId.eParameter:
              string name = (item as ISchDataParameter).GetName();
              if (string.Equals(name, SchDataConsts.ParameterNameDefaultNet, StringComparison.OrdinalIgnoreCase) ||
                  string.Equals(name, SchDataConsts.ParameterNameHiddenNetName, StringComparison.OrdinalIgnoreCase) ||
                  string.Equals(name, SchDataConsts.ParameterNamePinSelectionMemory, StringComparison.OrdinalIgnoreCase) ||
                  string.Equals(name, SchDataConsts.ParameterNamePinUniqueId, StringComparison.OrdinalIgnoreCase))
                {
                  RemoveCurrentItem();
                }
              break;
          default:
            // Here continue has the same effect as break: the next item is examined.
            continue;
        }
      }
    }

    /// <summary>
    /// Removes the three helper parameters from their owning pins, which changes the model objects
    /// and not just this list. It then empties the whole list. Matching parameters owned by
    /// anything other than a pin are left on their owners.
    /// </summary>
    public static void ClearBaseWarehouseAfterExport(ISchDataObjectList baseWarehouse)
    {
      int baseWarehouseCount = baseWarehouse.Count();
      for (int i = 0; i < baseWarehouseCount; i++)
      {
        var parameter = baseWarehouse.Get(i) as ISchDataParameter;
        if(parameter != null)
        {
          string parameterName = parameter.GetName();

          if (string.Equals(parameterName, SchDataConsts.ParameterNamePinSelectionMemory, StringComparison.OrdinalIgnoreCase) ||
              string.Equals(parameterName, SchDataConsts.ParameterNameHiddenNetName, StringComparison.OrdinalIgnoreCase) ||
              string.Equals(parameterName, SchDataConsts.ParameterNamePinUniqueId, StringComparison.OrdinalIgnoreCase))
          {
            if (parameter.GetOwnerContainer() is ISchDataPin pin)
              pin.Remove(parameter);
          }
        }
      }

      baseWarehouse.Clear();
    }
    #endregion

    #region Other

    /// <summary>
    /// Clears the translator first so mappings from an earlier table do not carry over. Fields are
    /// read in a fixed order that must match the stream. Each file font ID, counted from 1, is
    /// mapped to the font manager's ID for a font with the same attributes.
    /// </summary>
    public static void ImportFontTableV40(ISchDataSerializer serializer)
    {
      SchDataFontManager fontManager = SchDataFontManager.Instance;
      fontManager.ResetFontIdTranslator();

      int tableSize = 0;
      serializer.Import_ShortInt(ref tableSize, "TableSize");
      for (int fontID = 1; fontID <= tableSize; fontID++)
      {
        int size = 0;
        serializer.Import_ShortInt(ref size, "Size");

        int rotation = 0;
        serializer.Import_ShortInt(ref rotation, "Rotation");

        bool underline = false;
        serializer.Import_Boolean(ref underline, "Underline");

        bool italic = false;
        serializer.Import_Boolean(ref italic, "Italic");

        bool bold = false;
        serializer.Import_Boolean(ref bold, "Bold");

        bool strikeout = false;
        serializer.Import_Boolean(ref strikeout, "StrikeOut");

        string fontName = string.Empty;
        serializer.Import_String(ref fontName, "FontName");

        fontManager.SetFontIDInTranslator(fontID, fontManager.GetFontID(size, rotation,
                                                                        underline, italic, bold, strikeout,
                                                                        fontName));
      }
    }
    #endregion

    #region SpiceModel Helpers


    /// <summary>
    /// Method to add simulation parameter if not exists.
    /// </summary>
    /// <param name="component">Simulation component</param>
    /// <param name="implementation">Simulation implementation</param>
    /// <param name="fieldNumber">Pin index</param>
    /// <param name="fieldName">Pin value</param>
    /// <param name="addParameter">Parameter factory method</param>
    /// <returns>If the pin added</returns>
    public static bool AddSimulationParameter(ISchDataComponent component, ISchDataImplementation implementation, int fieldNumber, string fieldName, ParameterFactory addParameter)
    {
      // Field 1 may come without a name; every other field needs one.
      if (component == null || implementation == null || (fieldNumber != 1 && String.IsNullOrEmpty(fieldName)))
        return false;

      // Without a Spice Prefix parameter the implementation is left unchanged and false is
      // returned.
      var spicePrefix = implementation.GetParameterByName(SimulationParameterNameSpicePrefix);
      if (spicePrefix == null)
        return false;

      bool added = false;

      var prefix = (spicePrefix.GetText() ?? string.Empty).ToUpper();

      // For prefix "A", a listed field name only gets an empty string parameter. Fields other than
      // 1 then return without touching the netlist; field 1 still goes on to the netlist rewrite.
      if (prefix == "A")
      {
        if( string.Equals(fieldName, "Current", StringComparison.OrdinalIgnoreCase)        ||
            string.Equals(fieldName, "Drive", StringComparison.OrdinalIgnoreCase)          ||
            string.Equals(fieldName, "GND value", StringComparison.OrdinalIgnoreCase)      ||
            string.Equals(fieldName, "Loading", StringComparison.OrdinalIgnoreCase)        ||
            string.Equals(fieldName, "Propagation", StringComparison.OrdinalIgnoreCase)    ||
            string.Equals(fieldName, "PWR value", StringComparison.OrdinalIgnoreCase)      ||
            string.Equals(fieldName, "VIH value", StringComparison.OrdinalIgnoreCase)      ||
            string.Equals(fieldName, "VIL value", StringComparison.OrdinalIgnoreCase)      ||
            string.Equals(fieldName, "VOH value", StringComparison.OrdinalIgnoreCase)      ||
            string.Equals(fieldName, "VOL value", StringComparison.OrdinalIgnoreCase)      ||
            string.Equals(fieldName, "WARN", StringComparison.OrdinalIgnoreCase)) 
        {
          if(!String.IsNullOrEmpty(fieldName))  // exclude empty pins
            addParameter(TParameterType.eString, fieldName, string.Empty, implementation, false); 

          if (fieldNumber != 1)
            return true;

          added = true;
        }
      }

      var netlist = implementation.GetParameterByName(SimulationParameterNameNetlist);
      if (netlist == null)
        return added;

      // Rewrites the netlist template character by character. "%" starts a two-character code, and
      // on field 1 a "|" outside a code becomes a newline.
      var data = netlist.GetText() ?? string.Empty;

      bool found = false;
      StringBuilder result = new StringBuilder();
      for (int i = 0; i < data.Length; ++i)
      {
        var c = data[i];
        if (c == '%')
        {
          // A "%" at the very end is not advanced past, so c stays '%' and it is emitted as "%%".
          if (i < data.Length - 1)
            i++;

          c = data[i];
          switch (c)
          {
            // Either case is accepted. F and f produce the "&" form, P and p produce the
            // conditional "?name|name=@name|" form.
            case 'F':
            case 'P':
            case 'f':
            case 'p':
            {
              // With no field name (only possible for field 1), the "%" and the letter are
              // dropped. Any following characters are then copied as ordinary text.
              if (String.IsNullOrEmpty(fieldName))
                continue;

              bool positive = ((c == 'f') || (c == 'F'));
              // if model parameter contains symbol different from alpha-numeric or '_'
              // the value has to be surrounded by double quotes

              var parameterText = IsAlphaNumeric(fieldName) ? fieldName : "\"" + fieldName + "\"";
              // Up to two digits after the letter select a pin. For example, with fieldNumber 2
              // and name "Rs", "%P2" becomes "?Rs|Rs=@Rs|", while "%F3" is kept as "%F3" for a
              // later call with field 3.
              if (i < data.Length - 1) // same as P0 or something pin dependent
              {
                if (IsNumeric(data[i + 1].ToString()))
                {
                  i++;
                  var tempParamText = data[i].ToString();

                  if (i < data.Length - 1) //pin number more than 1-digit
                  {
                    if (IsNumeric(data[i + 1].ToString()))
                    {
                      i++;
                      tempParamText = tempParamText + data[i];
                    }
                  }

                  // The text is one or two digits, so int.Parse always receives a number.
                  if (fieldNumber == int.Parse(tempParamText))
                  {
                    found = true;
                    var text2Add = (positive) ? "&" + parameterText : "?" + parameterText + "|" + parameterText + "=@" + parameterText + "|";
                    result.Append(text2Add);
                  }
                  else
                  {
                    var text2Add = (positive) ? "%F" + tempParamText : "%P" + tempParamText;
                    result.Append(text2Add);
                  }

                  continue;
                }
              }

              // A code with no digits is consumed by the current field. A " %P" marker is
              // appended, so the next field can use it; for example "%F" with "Rs" becomes "&Rs
              // %P".
              found = true;
              if (positive)
                result.Append("&" + parameterText + " %P");
              else
                result.Append("?" + parameterText + "|" + parameterText + "=@" + parameterText + "| %P");
            }
            break;
            // The "%" that introduced the quote is not emitted.
            case '"':
            {
              // The quoted section is copied as it stands, quotes included, up to the closing
              // quote.
              result.Append(c);
              i++;
              while (i < data.Length && data[i] != '"') { result.Append(data[i]); i++; }
              if (i < data.Length)
                result.Append(data[i]);
            }
            break;
            case 'M':
            case 'm':
            {
              result.Append("@MODEL");
            }
            break;
            // For prefix "B", the code becomes an equation reference and an Equation parameter is
            // added to the implementation; otherwise it becomes @NAME.
            case 'T':
            case 't':
            {
              if (prefix == "B")
              {
                result.Append("@EQUATION");
                addParameter(TParameterType.eString, SimulationParameterNameEquation, String.Empty, implementation, false);
              }
              else
              {
                result.Append("@NAME");
              }
            }
            break;
            case '%':
            {
              result.Append("%%");
            }
            break;
            // The Value parameter goes on the component, not on the implementation.
            case 'V':
            case 'v':
            {
              result.Append("@VALUE");
              addParameter(TParameterType.eString, SimulationParameterNameValue, string.Empty, component, true);
            }
            break;
            // A designator followed directly by a non-space character is quoted, so "%D_x" becomes
            // "@\"DESIGNATOR\"_x"; at the end of the text or before a space it stays bare.
            case 'D':
            case 'd':
            {
              if(i < data.Length-1 && data[i+1] != ' ')
                result.Append("@\"DESIGNATOR\"");
              else
                result.Append("@DESIGNATOR");
            }
            break;
            // Unknown codes are copied unchanged, including the "%".
            default:
            {
              result.Append('%');
              result.Append(c);
            }
            break;
          }
        }
        else if (c == '|' && fieldNumber == 1)
          result.Append("\n");
        else
          result.Append(c);
      }

      // Set when a "%F" or "%P" code was consumed for this field. The field's parameter then gets
      // the text "Part Field" plus the number, such as "Part Field2".
      if (found)
      {
        addParameter(TParameterType.eString, fieldName, "Part Field" + fieldNumber, implementation, false);
        added = true;
      }


      // Written back on every call, so repeated calls for successive field numbers each consume
      // their own markers.
      netlist.SetText(result.ToString());

      return added;
    }

    /// <summary>
    /// The part type, or the alias when none is given, replaces the placeholder in each SIM
    /// implementation. It is also copied into the B-prefix Equation and the component's Value
    /// parameter.
    /// </summary>
    public static void UpdateComponentLibReferenceAndSimulationImplementation(ISchDataComponent component, string aliasName, string partType)
    {
      component.SetLibReference(aliasName);

      var type = string.IsNullOrEmpty(partType) ? aliasName : partType;

      var implementationsList = new SchDataObjectList();
      component.FillImplementationListByModelType(SchDataConsts.ModelTypeStringSIM, implementationsList);
      var impementationCount = implementationsList.Count();
      for (int index = 0; index < impementationCount; index++)
      {
        if (implementationsList.Get(index) is ISchDataImplementation simImplementation)
        {
          if (string.Equals(simImplementation.GetModelName(), IndirectionStringPartType, StringComparison.OrdinalIgnoreCase))
            simImplementation.SetModelName(type);

          ISchDataModelDatafileLinkList links = simImplementation.GetDatafileLinkList();
          // Only the first datafile link is updated.
          if (links.GetCount() > 0)
          {
            var link = links.GetItem(0);
            link.SetState_EntityName(simImplementation.GetModelName());
            var path = link.GetState_Location() ?? string.Empty;
            int partIndex = path.IndexOf(IndirectionStringPartType, StringComparison.OrdinalIgnoreCase);
            if (partIndex >= 0)
            {
              // Only the first placeholder is replaced; for example "Lib\<PARTTYPE>.mdl" with type
              // "Q1" becomes "Lib\Q1.mdl", and the lib reference then becomes the type as well.
              path = path.Remove(partIndex, IndirectionStringPartType.Length);
              path = path.Insert(partIndex, type);
              link.SetState_Location(path);
              component.SetLibReference(type);
            }
          }

          ISchDataParameter spicePrefix = simImplementation.GetParameterByName(SimulationParameterNameSpicePrefix);
          if (spicePrefix != null && string.Equals(spicePrefix.GetText(), "B", StringComparison.OrdinalIgnoreCase))
          {
            var equation = simImplementation.GetParameterByName(SimulationParameterNameEquation);
            equation?.SetText(type);
          }

          // The Value parameter takes the comment's place: it is shown at the comment's location
          // and the comment is hidden. This repeats for every SIM implementation with the same
          // result.
          var valueParam = component.GetParameterByName(SimulationParameterNameValue);
          if (valueParam != null)
          {
            valueParam.SetText(type);
            valueParam.SetIsHidden(false);
            var commentLocation = component.GetComment().GetLocation();
            valueParam.MoveToXY(commentLocation.X, commentLocation.Y);
            component.GetComment().SetIsHidden(true);
          }
        }
      }
    }
    /// <summary>
    /// Reads one field's default from text such as "F1:10k, F2:5". Field 2 gives "5", and field 1
    /// gives "10K" because the whole text is upper-cased before the search; a missing field gives
    /// an empty string.
    /// </summary>
    public static string GetDefaultSimulationParameterValue(int fieldNumber,
      ISchDataParameter               defaultParameter)
    {
      if (defaultParameter == null)
        return string.Empty;

      string res = (defaultParameter.GetText() ?? string.Empty).ToUpper();
      string mark = $"F{fieldNumber}:";
      int resIndex = res.IndexOf(mark, StringComparison.Ordinal);
      if (resIndex == -1)
        return string.Empty;

      res = res.Substring(resIndex + mark.Length);
      resIndex = res.IndexOf(',');
      if (resIndex != -1)
        res = res.Substring(0, resIndex);

      return res.Trim();
    }

    /// <summary>
    /// Returns the first direct child implementation whose model type is SIM, compared
    /// case-insensitively, or null when none matches.
    /// </summary>
    public static ISchDataImplementation FindSimulationImplementation(ISchDataComponent component)
    {
      var iterator = new SchDataIterator(component);
      iterator.SetDepth(TLookupDepth.eLookupChildren);
      iterator.AddObjectIdFilter(SchDataConsts.ImplementationObjectSet);

      return iterator.FirstOrDefault(item => string.Equals((item as ISchDataImplementation).GetModelType(), SchDataConsts.ModelTypeStringSIM, StringComparison.OrdinalIgnoreCase)) as ISchDataImplementation;
    }

    public static void FinishTranslationOfNetlistParameter(ISchDataImplementation implementation)
    {
      if (implementation == null)
        return;

      var netlistParameter = implementation.GetParameterByName(SimulationParameterNameNetlist);
      string netlist = netlistParameter?.GetText();
      
      if (string.IsNullOrEmpty(netlist))
        return;

      // ReplaceSubstring changes only the first match, so each of these lines rewrites at most one
      // occurrence.
      netlist = ReplaceSubstring(netlist, " %P", string.Empty);
      netlist = ReplaceSubstring(netlist, " %F", string.Empty);
      netlist = ReplaceSubstring(netlist, "%IF(AC &\"AC MAGNITUDE\" &\"AC PHASE\")", "#\"AC Magnitude\"|AC @\"AC Magnitude\"| @\"AC PHASE\"");
      netlist = ReplaceSubstring(netlist, "DC &\"DC Magnitude\"", "DC @\"DC Magnitude\"");
      netlist = ReplaceSubstring(netlist, "%IF(@VALUE)", "&VALUE");

      // The index is taken before the replacement, and the new text starts at the same place.
      // Every ')' from there to the end of the netlist is then removed, so "%IF(PARAMS: R=@R)"
      // becomes "#|PARAMS:| R=@R".
      var paramIndex = netlist.IndexOf("%IF(PARAMS:", StringComparison.OrdinalIgnoreCase);
      if(paramIndex != -1)
      {
        netlist = ReplaceSubstring(netlist, "%IF(PARAMS:", "#|PARAMS:|");

        while (paramIndex < netlist.Length)
        {
          if (netlist[paramIndex] == ')')
            netlist = netlist.Remove(paramIndex, 1);
          else
            paramIndex++;
        }
      }

      // netlistParameter cannot be null here, because a null parameter gives a null netlist, which
      // returned above.
      netlistParameter.SetText(netlist);
    }

    /// <summary>
    /// Case-insensitive and limited to the first occurrence; null or empty data is returned as
    /// given.
    /// </summary>
    private static string ReplaceSubstring(string data, string oldStr, string newStr)
    {
      if (string.IsNullOrEmpty(data))
        return data;

      var index = data.IndexOf(oldStr, StringComparison.OrdinalIgnoreCase);
      if (index != -1)
        return data.Remove(index, oldStr.Length).Insert(index, newStr);

      return data;
    }

    /// <summary>
    /// The empty string matches, so it counts as alphanumeric; IsNumeric behaves the same way.
    /// </summary>
    private static bool IsAlphaNumeric(string value)
    {
      var pattern = new Regex("^[a-zA-Z0-9_]*$");
      return pattern.IsMatch(value);
    }

    private static bool IsNumeric(string value)
    {
      var pattern = new Regex(@"^[0-9]*$");
      return pattern.IsMatch(value);
    }

    /// <summary>
    /// Returns the part before "(" upper-cased, so "Resistor(R)" gives "RESISTOR"; text without "("
    /// is returned in its original case.
    /// </summary>
    public static string GetSpiceType(string simulationType)
    {
      var index = simulationType.IndexOf('(');
      if (index != -1)
        return simulationType.Substring(0, index).ToUpperInvariant();
      return simulationType;
    }

    /// <summary>
    /// Returns the character right after "(", upper-cased, so "Resistor(r)" gives "R". With no "(",
    /// or "(" as the last character, it returns an empty string.
    /// </summary>
    public static string GetSpicePrefix(string simType)
    {
      string spicePrefix = string.Empty;
      var index = simType.IndexOf('(');
      if (index != -1)
      {
        index++;
        if (index < simType.Length)
        {
          spicePrefix = simType[index].ToString().ToUpperInvariant();
        }
      }
      return spicePrefix;
    }


    /// <summary>
    /// Replaces the first "{MODEL_PATH}" token and one backslash right after it with the preferred
    /// model path, ending that path with a backslash. For example "{MODEL_PATH}\x.mdl" with path
    /// "Models" becomes "Models\x.mdl". With no preferences service, the token is just removed.
    /// </summary>
    public static string ModelFilename_ReplaceModelPath(string filename)
    {
      var modelPath = @"{MODEL_PATH}";
      var index = filename.IndexOf(modelPath, StringComparison.OrdinalIgnoreCase);
      if (index == -1)
        return filename;

      var count = modelPath.Length;
      if (index + count < filename.Length && filename[index + count] == '\\')
        count++;
      var result = filename.Remove(index, count);
      var path = IoCProvider.ResolveOptional<ISimSupportPreferences>()?.GetModelPath() ?? string.Empty;
      if (path.Length != 0 && path.Last() != '\\')
        path += '\\';
      return result.Insert(index, path);
    }

    /// <summary>
    /// Splits the old map into alternating names and values, then assigns each pin named in simPins
    /// its position after the ":". For example, old map "(A:x), (B:y)" with pins "[1:B,A]" gives
    /// "(A:2), (B:1)". Names not listed in the pins keep their old value.
    /// </summary>
    public static string TranslateSimulationPinsToPortMap(string simPins, string oldPortMap)
    {
      var firstPorts = new List<string>();
      var secondPorts = new List<string>();

      var port = string.Empty;

      foreach (var ch in oldPortMap)
      {
        if (PortDelim.Contains(ch))
        {
          if (!string.IsNullOrEmpty(port))
          {
            if (firstPorts.Count == secondPorts.Count)
              firstPorts.Add(port);
            else
              secondPorts.Add(port);
            port = string.Empty;
          }
        }
        else
          port += ch;
      }

      // An unpaired name means the old map could not be read, and an empty map is returned.
      if (firstPorts.Count != secondPorts.Count)
        return string.Empty;

      int index = 0;
      foreach (var ch in simPins)
      {
        if (PinsDelim.Contains(ch))
        {
          switch (ch)
          {
            case ':':
              // A ":" restarts numbering at 1; the text before it is discarded as the port
              // variable is cleared below.
              index = 1;
              break;
            case ',':
            case ']':
              {
                var i = firstPorts.IndexOf(port);
                if (i != -1)
                  secondPorts[i] = index.ToString();
                index++;
              }
              break;
          }
          port = string.Empty;
        }
        else
          port += ch;
      }

      var result = new StringBuilder("(");
        
      for(int i = 0; i < firstPorts.Count; i++)
      {
        result.Append(firstPorts[i] + ":" + secondPorts[i]);
        if (i == firstPorts.Count - 1)
          result.Append(")");
        else
          result.Append("), (");
      }

      return result.ToString();
    }

    /// <summary>
    /// Nothing is added without a simulation type. The model name defaults to the spice type taken
    /// from it.
    /// </summary>
    public static void AddComponentSimulationImplementation(ISchComponent component, string simulationType, string simulationModel, string simulationFile, string simulationPins, string simulationNetlist, string simulationDefaults)
    {
      if (string.IsNullOrEmpty(simulationType))
        return;

      if (string.IsNullOrEmpty(simulationModel))
        simulationModel = SchDataImporterExporterUtils.GetSpiceType(simulationType);

      IImplementation impl = component.AddImplementation(simulationModel, SchDataConsts.ModelTypeStringSIM, SchDataImporterExporterUtils.GetSpiceType(simulationType));

      // A "{MODEL_PATH}" token in the file name is expanded before the datafile link is made; an
      // empty result adds no link.
      simulationFile = ModelFilename_ReplaceModelPath(simulationFile);

      if (!string.IsNullOrEmpty(simulationFile))
      {
        var documentKind = DXP.GlobalVars.Client.GetDocumentKindFromDocumentPath(simulationFile);
        impl.AddDataFileLink(simulationModel, simulationFile, documentKind);
      }

      // The port map is rebuilt from the implementation's current map and the imported pin list.
      var oldPortMap = impl.GetState_MapAsString();
      var newPortMap = TranslateSimulationPinsToPortMap(simulationPins, oldPortMap);

      impl.SetState_MapAsString(newPortMap);

      // These Netlist and Spice Prefix parameters are what AddSimulationParameter later reads and
      // rewrites.
      impl.AddParameter(TParameterType.eString, SimulationParameterNameNetlist, simulationNetlist);
      impl.AddParameter(TParameterType.eString, SimulationParameterNameSpicePrefix, GetSpicePrefix(simulationType));
      if (!string.IsNullOrEmpty(simulationDefaults))
        impl.AddParameter(TParameterType.eString, ParameterNameTempSimDefaults, simulationDefaults); 
    }

    #endregion
  }
}
