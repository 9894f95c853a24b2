/*
 * Presents a Pin through ISdPin, passing name, pin id and number straight through. The navigation
 * methods return null when there is no related object and otherwise the cached adapter for it. The
 * owning component is read from the pin, while the net and the mated pin are looked up through
 * PinHelper.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Adapters;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Rt_SystemDesign.Interfaces;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Adapters
{
  internal class PinAdapter : ParametrizedObjectAdapter<Pin>, ISdPin
  {
    internal PinAdapter(Pin adaptedObject)
      : base(adaptedObject)
    {
    }

    public string GetName()
    {
      return AdaptedObject.Name;
    }

    public string GetPinId()
    {
      return AdaptedObject.PinId;
    }

    public string GetNumber()
    {
      return AdaptedObject.Number;
    }

    public ISdComponent GetComponent()
    {
      var component = AdaptedObject.Component;
      return component == null ? null : AdapterFactory.GetAdapter<ISdComponent>(component);
    }

    public ISdNet GetNet()
    {
      var net = PinHelper.GetNet(AdaptedObject);
      return net == null ? null : AdapterFactory.GetAdapter<ISdNet>(net);
    }

    public ISdPin GetMatedPin()
    {
      var pin = PinHelper.GetMatedPin(AdaptedObject);
      return pin == null ? null : AdapterFactory.GetAdapter<ISdPin>(pin);
    }
  }
}
