/*
 * Presents a Component through ISdComponent, reading designator and comment straight from it and
 * inheriting parameter access from ParametrizedObjectAdapter.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Adapters;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Rt_SystemDesign.Interfaces;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Adapters
{
  internal class ComponentAdapter : ParametrizedObjectAdapter<Component>, ISdComponent
  {
    internal ComponentAdapter(Component adaptedObject)
      : base(adaptedObject)
    {
    }

    public string GetDesignator()
    {
      return AdaptedObject.Designator;
    }

    public string GetComment()
    {
      return AdaptedObject.Comment;
    }

    /// <summary>
    /// Builds a fresh PinList over the component's pins on every call.
    /// </summary>
    public ISdPinList GetPins()
    {
      return new PinList(AdaptedObject.Pins);
    }
  }
}
