/*
 * Presents a BaseNet through ISdNet; the factory uses this adapter for every BaseNet subclass.
 * Name and DefinedName are read as two separate properties, and GetPins wraps the net's pins in a
 * new PinList on each call.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Adapters;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Nets;
using Rt_SystemDesign.Interfaces;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Adapters
{
  internal class NetAdapter : ParametrizedObjectAdapter<BaseNet>, ISdNet
  {
    internal NetAdapter(BaseNet adaptedObject)
      : base(adaptedObject)
    {
    }

    public string GetName()
    {
      return AdaptedObject.Name;
    }

    public string GetDefinedName()
    {
      return AdaptedObject.DefinedName;
    }

    public ISdPinList GetPins()
    {
      return new PinList(AdaptedObject.Pins);
    }
  }
}
