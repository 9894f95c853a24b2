/*
 * Extends IPart with setters and getters for a part's pending annotation state (new designator,
 * part IDs, locks, designator record) and for its footprint model; PartAdapter below implements
 * these members.
 */
using Melnotro.Sch.Compilation.Adapters;
using RT_Workspace;

namespace Melnotro.Sch.Compilation.Adapters.Extension
{
    public partial interface IPartExt:IPart
    {
        void SetNewDesignator(string value);
        void SetPartIdLocked(bool value);
        bool GetNewDesignatorLocked();
        void SetDesignatorLocked(bool value);
        void SetCalculatedDesignator(string designator);
        bool DM_NewHasDesignatorRecord();
        string DM_NewPhysicalDesignator();
        void DM_SetOldPartId(int oldPartId);
        void DM_SetNewPartId(int partId);
        void DM_SetNewHasDesignatorRecord(bool value);
        void DM_SetNewPhysicalDesignator(string value);
        ComponentImplementationAdapter GetFootprintModel();
    }
}
