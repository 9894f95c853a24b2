/*
 * Serialized form of a BaseEntry that extends ParametrizedObjectData with the two designators and
 * the entry type, copying them after the base fields in each direction. EntryTypeDataConverter
 * converts the entry type between the object and data enums, and the attribute tags the type as
 * Entry for serialization.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Serialization.V1
{
  [LogicalItemTypeSerialization("Entry")]
  internal abstract class BaseEntryData : ParametrizedObjectData
  {
    internal void GetDataFromObject(BaseEntry obj)
    {
      base.GetDataFromObject(obj);
      DefinedDesignator = obj.DefinedDesignator;
      CalculatedDesignator = obj.CalculatedDesignator;
      EntryType = EntryTypeDataConverter.FromObject(obj.EntryType);
    }

    internal void SetDataToObject(BaseEntry obj)
    {
      base.SetDataToObject(obj);
      obj.DefinedDesignator = DefinedDesignator;
      obj.CalculatedDesignator = CalculatedDesignator;
      obj.EntryType = EntryTypeDataConverter.ToObject(EntryType);
    }

    public string DefinedDesignator { get; set; }

    public string CalculatedDesignator { get; set; }

    public EntryTypeData EntryType { get; set; }
  }
}
