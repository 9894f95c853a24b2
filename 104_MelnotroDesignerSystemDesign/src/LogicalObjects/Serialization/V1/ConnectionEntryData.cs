/*
 * Serialized form of a ConnectionEntry that adds the IsSystem flag to the entry fields kept by
 * BaseEntryData. ToObject builds the entry from the stored Id and then copies the fields in.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Serialization.V1
{
  [LogicalItemTypeSerialization("ConnectionEntry")]
  internal class ConnectionEntryData : BaseEntryData
  {
    internal static ConnectionEntryData FromObject(ConnectionEntry obj)
    {
      var data = new ConnectionEntryData();

      data.GetDataFromObject(obj);

      return data;
    }

    internal ConnectionEntry ToObject()
    {
      var obj = new ConnectionEntry
        (
        Id
        );

      SetDataToObject(obj);

      return obj;
    }
    
    internal void GetDataFromObject(ConnectionEntry obj)
    {
        // base. selects the BaseEntry overload, so the shared entry fields are copied before
        // IsSystem; the same holds in SetDataToObject.
        base.GetDataFromObject(obj);
      IsSystem = obj.IsSystem;
    }

    internal void SetDataToObject(ConnectionEntry obj)
    {
        base.SetDataToObject(obj);            
        obj.IsSystem = IsSystem;
    }

    public bool IsSystem { get; set; }
  }
}
