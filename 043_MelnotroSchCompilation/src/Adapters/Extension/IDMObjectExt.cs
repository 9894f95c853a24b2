using RT_SchDataModel;
using RT_Workspace;
using Rt_Schematic;

namespace Melnotro.Sch.Compilation.Adapters.Extension
{
    /// <summary>
    /// This extension is created to fit the needs of the UDM domain which isn't contained in RT_Workspace.IDMObject.
    /// </summary>
    public interface IDMObjectExt
    {
        bool IsValidForComparision();

        /// <summary>
        /// Used with GetMemberObject, which takes indexes below this count.
        /// </summary>
        int MemberCount();

        IDMObject GetMemberObject(int index);

        string GetRuleScope();

        ISchDataObject GetSourceObject();

        TObjectId GetObjectId();
    }
}
