/*
 * Serialized form of a Net that stores its pins as integer Ids instead of nested objects. The Ids
 * are resolved back through a supplied pin lookup when the net is rebuilt.
 */
using System;
using System.Linq;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Nets;
using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Serialization.V1
{
  [LogicalItemTypeSerialization("Net")]
  internal class NetData : BaseNetData
  {
    internal static NetData FromObject(Net obj)
    {
      var data = new NetData();

      data.GetDataFromObject(obj);

      return data;
    }

    protected void GetDataFromObject(Net obj)
    {
      base.GetDataFromObject(obj);
      // Only Ids are kept; for pins 3 and 7 the data holds [3, 7].
      Pins = obj.Pins.Select(pin => pin.Id).ToArray();
    }

    internal override BaseNet ToObject(Func<int, Pin> pinGetter)
    {
      var obj = new Net(Id);

      SetDataToObject(obj, pinGetter);

      return obj;
    }

    protected void SetDataToObject(Net obj, Func<int, Pin> pinGetter)
    {
      SetDataToObject((BaseNet)obj);
      // A null Pins array adds no pins; otherwise each Id is passed through pinGetter.
      if (Pins != null)
      {
        obj.AddPins(Pins.Select(pinId => pinGetter(pinId)));
      }
    }

    public int[] Pins { get; set; }
  }
}
