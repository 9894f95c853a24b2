/*
 * Presents a Module through ISdModule. Designator, title and system flag pass through, while
 * source project and board file name both come from the module's Source object. Functional blocks,
 * components and entries are exposed as count-and-index pairs, and each getter wraps its item via
 * AdapterFactory.GetAdapter, returning the cached adapter for that item.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Adapters;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Rt_SystemDesign.Interfaces;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Adapters
{
    internal class ModuleAdapter : ParametrizedObjectAdapter<Module>, ISdModule
  {
    internal ModuleAdapter(Module adaptedObject)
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
      // Source is dereferenced without a check, so a module without one throws
      // NullReferenceException here and in GetBoardFileName.
      return AdaptedObject.Source.SourceProject;
    }

    public string GetBoardFileName()
    {
      return AdaptedObject.Source.BoardFileName;
    }

    public bool GetIsSystem()
    {
      return AdaptedObject.IsSystem;
    }

    public int GetFunctionalBlockCount()
    {
      return AdaptedObject.FunctionalBlockCount;
    }

    public ISdFunctionalBlock GetFunctionalBlock(int argIndex)
    {
      return AdapterFactory.GetAdapter<ISdFunctionalBlock>(AdaptedObject.GetFunctionalBlock(argIndex));
    }

    public int GetComponentCount()
    {
      return AdaptedObject.ComponentCount;
    }

    public ISdComponent GetComponent(int argIndex)
    {
      return AdapterFactory.GetAdapter<ISdComponent>(AdaptedObject.GetComponent(argIndex));
    }

    public int GetEntryCount()
    {
      return AdaptedObject.EntryCount;
    }

    public ISdModuleEntry GetEntry(int argIndex)
    {
      return AdapterFactory.GetAdapter<ISdModuleEntry>(AdaptedObject.GetEntry(argIndex));
    }
  }
}
