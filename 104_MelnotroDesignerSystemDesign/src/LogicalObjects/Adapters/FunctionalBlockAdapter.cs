/*
 * Presents a FunctionalBlock through ISdFunctionalBlock, returning its designator and title
 * unchanged and inheriting parameter access from ParametrizedObjectAdapter.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Adapters;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Rt_SystemDesign.Interfaces;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Adapters
{
  internal class FunctionalBlockAdapter : ParametrizedObjectAdapter<FunctionalBlock>, ISdFunctionalBlock
  {
    internal FunctionalBlockAdapter(FunctionalBlock adaptedObject)
      : base(adaptedObject)
    {
    }

    public string GetDesignator()
    {
      return AdaptedObject.Designator;
    }

    public string GetTitle()
    {
      return AdaptedObject.Title;
    }

    public string GetSource()
    {
      // The block's Source is returned as is, whereas ModuleAdapter reads SourceProject from a
      // source object.
      return AdaptedObject.Source;
    }
  }
}
