using System.Runtime.InteropServices;

namespace RT_Workspace
{
    /// <summary>
    /// Engineering change orders a design document accepts from the project (add, remove, change
    /// objects and members), each either performed, validated or checked for support.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IECO
    {
        void DM_Begin();
        void DM_End();
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_AddObject(TECO_Mode argMode, IDMObject argReferenceObject);
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_RemoveObject(TECO_Mode argMode, IDMObject argObjectToRemove);
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_AddMemberToObject(TECO_Mode argMode, IDMObject argReferenceMember, IDMObject argReferenceParent, IDMObject argTargetParent);
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_RemoveMemberFromObject(TECO_Mode argMode, IDMObject argMemberObject, IDMObject argParentObject);
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_ChangeObject(TECO_Mode argMode, TModificationKind argKind, IDMObject argObjectToChange, IDMObject argReferenceObject, IUpdateParameterOptions argUpdateParameterOptions);
    }
}
