/*
 * Presents a ModuleEntry through ISdModuleEntry, reusing EntryAdapter for the shared entry members
 * and adding only the entry's system flag.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Adapters;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Rt_SystemDesign.Interfaces;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Adapters
{
  internal class ModuleEntryAdapter : EntryAdapter<ModuleEntry>, ISdModuleEntry
  {
    internal ModuleEntryAdapter(ModuleEntry adaptedObject)
      : base(adaptedObject)
    {
    }

    public bool GetIsSystem()
    {
      return AdaptedObject.IsSystem;
    }
  }
}
