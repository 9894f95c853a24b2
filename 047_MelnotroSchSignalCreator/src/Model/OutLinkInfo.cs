/*
 * Groups ports and sheet entries under one ObjectInfo subtype. It adds no state or behaviour and
 * passes every constructor argument unchanged to ObjectInfo, so equality and hashing come from
 * there.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.SignalCreator.Project;
using Rt_Schematic;

namespace Melnotro.Sch.SignalCreator.Model
{
    public class OutLinkInfo : ObjectInfo
    {
        public OutLinkInfo(Layer3Id id,
            TObjectId type,
            CoreObject value,
            HierarchyPath hierarchyPath,
            int? busSignalIndex = null,
            HarnessEntriesPath harnessEntriesPath = null,
            int? repeatValue = null) : base(id, type, value, hierarchyPath, busSignalIndex, harnessEntriesPath, repeatValue)
        {
        }
    }
}
