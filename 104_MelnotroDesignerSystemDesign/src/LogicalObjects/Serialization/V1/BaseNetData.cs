/*
 * Serialized base for nets that adds DefinedName to the parameterized fields. FromObject chooses
 * the concrete data class, and ToObject rebuilds the net.
 */
using System;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Nets;
using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Serialization.V1
{
  [LogicalItemTypeSerialization("BaseNet")]
  internal abstract class BaseNetData : ParametrizedObjectData
  {
    /// <summary>
    /// Dispatches on runtime type: a Net goes to NetData, a PinPair to PinPairData, and any other
    /// BaseNet throws NotImplementedException.
    /// </summary>
    internal static BaseNetData FromObject(BaseNet obj)
    {
      if(obj is Net)
      {
        return NetData.FromObject((Net) obj);
      }

      if(obj is PinPair)
      {
        return PinPairData.FromObject((PinPair) obj);
      }

      throw new NotImplementedException("FromObject");
    }

    protected void GetDataFromObject(BaseNet obj)
    {
      base.GetDataFromObject(obj);
      DefinedName = obj.DefinedName;
    }

    /// <summary>
    /// Takes a pin lookup by integer id, so pins must already be rebuilt before nets.
    /// </summary>
    internal abstract BaseNet ToObject(Func<int, Implementation.Components.Pin> getPin);

    protected void SetDataToObject(BaseNet obj)
    {
      base.SetDataToObject(obj);
      obj.DefinedName = DefinedName;
    }

    public string DefinedName { get; set; }
  }
}
