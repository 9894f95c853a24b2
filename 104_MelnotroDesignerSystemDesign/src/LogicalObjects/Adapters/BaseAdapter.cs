/*
 * Common base for the adapters: it holds the wrapped logical object and answers the ISdObject
 * calls from it, giving the object's Id as a string and its path as computed by
 * LogicalObjectHelper.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Rt_SystemDesign.Interfaces;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Adapters
{
  internal abstract class BaseAdapter<T> : ISdObject
    where T: BaseLogicalObject
  {
    protected readonly T AdaptedObject;

    internal BaseAdapter(T adaptedObject)
    {
      AdaptedObject = adaptedObject;
    }

    public string GetId()
    {
      return AdaptedObject.Id.ToString();
    }

    public string GetPath()
    {
      return LogicalObjectHelper.GetPath(AdaptedObject);
    }
  }
}
