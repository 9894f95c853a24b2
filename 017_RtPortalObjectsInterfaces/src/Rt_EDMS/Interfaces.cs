/*
 * Declares two COM interfaces that other COM clients call through their vtables: one reads and
 * writes the lock state of an item, the other handles projects, project items, sharing, user items
 * and search. Most service methods return a one-byte Boolean and pass error text back through an
 * out BSTR named argErrorMsg, so the flag and the message together form the result. Create methods
 * hand out objects of the interface types that the matching Add, Update and Delete methods take.
 * Both interfaces derive only from IUnknown, so the order in which methods are declared fixes
 * their vtable slots.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_EDMS
{
    /// <summary>
    /// The Guid is the interface ID that clients query for. InterfaceIsIUnknown gives no IDispatch,
    /// so calls go by slot position after the three IUnknown methods. Changing the Guid or
    /// reordering members breaks any client built against this layout.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("5CE08E86-1C8A-4DCD-9C31-5438A2623423")]
    public interface IEDMS_LockDescription
    {
        /// <summary>
        /// UnmanagedType.I1 marshals the Boolean as a single byte instead of the two-byte
        /// VARIANT_BOOL that COM interfaces use by default, so the other side must also declare a
        /// one-byte bool here and on every I1 parameter below.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetIsLockedByCurrentUser();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetIsLocked();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetIsProcessed();
        double GetLockedAt();
        /// <summary>
        /// The string crosses the boundary as a BSTR, so the receiving side owns the native copy
        /// and frees it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetLockedBy();
        void SetIsLockedByCurrentUser([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        void SetIsLocked([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        void SetIsProcessed([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        void SetLockedAt(double argValue);
        /// <summary>
        /// [In] marks the BSTR as input owned by the caller; the callee reads it but does not free
        /// it.
        /// </summary>
        void SetLockedBy([In, MarshalAs(UnmanagedType.BStr)] String argValue);
    }

    /// <summary>
    /// The same positional rule holds here: members are addressed by vtable slot, so new methods
    /// can only be appended after the last one.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("9B4D6CC2-1C49-4228-8BEC-680F214B29EB")]
    public interface IEDMS_ManagedProjectsService
    {
        /// <summary>
        /// Create methods return an object of the interface that the related calls take; an object
        /// from CreateProject is what AddProject, UpdateProject, DeleteProject, AddForkProject and
        /// AddProjectEx accept.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDMS_ManagedProject CreateProject();
        /// <summary>
        /// Both out strings are BSTRs allocated by the callee and owned by the caller afterwards.
        /// The new project's GUID comes back as a string, not as an object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean AddProject([In, MarshalAs(UnmanagedType.Interface)] IEDMS_ManagedProject argProject, [MarshalAs(UnmanagedType.BStr)]out String argProjectGUID, [MarshalAs(UnmanagedType.BStr)]out String argErrorMsg);
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean UpdateProject([In, MarshalAs(UnmanagedType.Interface)] IEDMS_ManagedProject argProject, [MarshalAs(UnmanagedType.BStr)]out String argErrorMsg);
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean DeleteProject([In, MarshalAs(UnmanagedType.Interface)] IEDMS_ManagedProject argProject, [MarshalAs(UnmanagedType.BStr)]out String argErrorMsg);
        /// <summary>
        /// The index is an int and GetProjectsCount returns an int total, so callers walk the
        /// loaded projects by position.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDMS_ManagedProject GetProjects([In] int argIndex);
        int GetProjectsCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        IEDMS_ManagedProjectItem CreateProjectItem();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean AddProjectItem([In, MarshalAs(UnmanagedType.Interface)] IEDMS_ManagedProjectItem argProjectItem, [MarshalAs(UnmanagedType.BStr)]out String argProjectItemGUID, [MarshalAs(UnmanagedType.BStr)]out String argErrorMsg);
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean UpdateProjectItem([In, MarshalAs(UnmanagedType.Interface)]IEDMS_ManagedProjectItem argProjectItem, [MarshalAs(UnmanagedType.BStr)]out String argErrorMsg);
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean DeleteProjectItem([In, MarshalAs(UnmanagedType.Interface)]IEDMS_ManagedProjectItem argProjectItem, [MarshalAs(UnmanagedType.BStr)]out String argErrorMsg);
        /// <summary>
        /// Project items come back as an rt_basic.IInterfaceList rather than a typed array, so this
        /// signature does not fix the interface type of each element.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        rt_basic.IInterfaceList GetProjectItems([In, MarshalAs(UnmanagedType.BStr)]String argProjectGUID, [MarshalAs(UnmanagedType.BStr)]out String argErrorMsg);

        [return: MarshalAs(UnmanagedType.Interface)]
        IEDMS_ManagedProjectSharing CreateProjectSharing();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean AddSharing([In, MarshalAs(UnmanagedType.Interface)] IEDMS_ManagedProjectSharing argProjectSharing, [MarshalAs(UnmanagedType.BStr)]out String argErrorMsg);
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean DeleteSharing([In, MarshalAs(UnmanagedType.Interface)] IEDMS_ManagedProjectSharing argProjectSharing, [MarshalAs(UnmanagedType.BStr)]out String argErrorMsg);

        [return: MarshalAs(UnmanagedType.I1)]
        Boolean LoadProjects([In, MarshalAs(UnmanagedType.I1)] Boolean argForceRefresh, [MarshalAs(UnmanagedType.BStr)]out String argErrorMsg);

        [return: MarshalAs(UnmanagedType.Interface)]
        rt_basic.IInterfaceList GetUserItems([In, MarshalAs(UnmanagedType.BStr)] String argProjectGUID, [In, MarshalAs(UnmanagedType.BStr)]String argProjectItemGUID, [MarshalAs(UnmanagedType.BStr)]out String argErrorMsg);
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDMS_ManagedUserItem GetUserItemByProjectItem([In, MarshalAs(UnmanagedType.BStr)]String argProjectItemGUID, [MarshalAs(UnmanagedType.BStr)]out String argErrorMsg);
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean UpdateUserItem([In, MarshalAs(UnmanagedType.Interface)] IEDMS_ManagedUserItem argUserItem,[MarshalAs(UnmanagedType.BStr)]out String argErrorMsg);

        [return: MarshalAs(UnmanagedType.Interface)]
        IEDMS_ManagedProjectsServicePreferences GetPreferences();

        [return: MarshalAs(UnmanagedType.Interface)]
        IEDMS_ManagedProject GetProjectByGUID([In, MarshalAs(UnmanagedType.BStr)]String argProjectGUID, [MarshalAs(UnmanagedType.BStr)]out String argErrorMsg);

        /// <summary>
        /// One call returns both the project object and a 32-bit permission value through
        /// argPermissions.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDMS_ManagedProject GetProjectAndPermission([In, MarshalAs(UnmanagedType.BStr)]String argProjectGUID, out int argPermissions, [MarshalAs(UnmanagedType.BStr)]out String argErrorMsg);

        [return: MarshalAs(UnmanagedType.Interface)]
        IEDMS_ManagedProjectParameter CreateProjectParameter();
        /// <summary>
        /// The DoNotUse_ members keep vtable slots occupied. The number in each name is the
        /// member's zero-based position in this interface: CreateProject is slot 0 and
        /// CreateProjectParameter is slot 21, so DoNotUse_GetProjectParameters_22 sits at 22.
        /// Removing them would shift every later method, such as AssignCategoryByID at 27, into the
        /// wrong slot.
        /// </summary>
        void DoNotUse_GetProjectParameters_22();
        void DoNotUse_SetProjectParameters_23();
        void DoNotUse_GetProjectSharing_24();
        void DoNotUse_SetProjectSharing_25();
        void DoNotUse_HasPermissionOnProject_26();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean AssignCategoryByID([In, MarshalAs(UnmanagedType.BStr)]String argProjectGUID, [In, MarshalAs(UnmanagedType.BStr)]String argCategoryID, [MarshalAs(UnmanagedType.BStr)]out String argErrorMsg);
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean InviteNewUserToProject([In, MarshalAs(UnmanagedType.BStr)]String argProjectGUID, [In, MarshalAs(UnmanagedType.BStr)]String argUserEmail, [MarshalAs(UnmanagedType.BStr)]out String argUserGUID, [MarshalAs(UnmanagedType.BStr)]out String argErrorMsg);
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDMS_ProjectsSearchParams CreateProjectsSearchParams();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean FindProjects([In, MarshalAs(UnmanagedType.Interface)] IEDMS_ProjectsSearchParams argParamList, out int argTotal, [MarshalAs(UnmanagedType.BStr)]out String argErrorMsg);
        /// <summary>
        /// Inputs and outputs both travel as interface lists; argOutParameters is an out interface
        /// pointer that the caller receives and then holds a reference to.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean AddProjectValidation([MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argInParameters, [MarshalAs(UnmanagedType.Interface)]out rt_basic.IInterfaceList argOutParameters, [MarshalAs(UnmanagedType.BStr)]out String argErrorMsg);
        /// <summary>
        /// The same placeholder rule applies: AddProjectValidation is slot 31, so this member holds
        /// 32 and keeps AddForkProject at 33.
        /// </summary>
        void DoNotUse_GetProjectsExtByGuids_32();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean AddForkProject([In, MarshalAs(UnmanagedType.Interface)] IEDMS_ManagedProject argProject, [MarshalAs(UnmanagedType.Interface)]out IEDMS_ManagedProject argProjectCreated, [MarshalAs(UnmanagedType.BStr)]out String argErrorMsg);
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetProjectUrl([In, MarshalAs(UnmanagedType.BStr)]String argProjectGUID);
        /// <summary>
        /// AddProjectEx returns the created project as an object through argCreatedProject, whereas
        /// AddProject returns only its GUID string.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean AddProjectEx([In, MarshalAs(UnmanagedType.Interface)] IEDMS_ManagedProject argProject, [MarshalAs(UnmanagedType.Interface)]out IEDMS_ManagedProject argCreatedProject, [MarshalAs(UnmanagedType.BStr)]out String argErrorMsg);
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean RenameProject([In, MarshalAs(UnmanagedType.BStr)]String argProjectGUID, [In, MarshalAs(UnmanagedType.BStr)]String argNewHrid, [MarshalAs(UnmanagedType.BStr)]out String argErrorMsg);
        /// <summary>
        /// The warning setting comes back in the out argValue, so the returned flag and the setting
        /// are separate values; both cross as one byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean IsProjectConflictPreventionWarningsEnabled([In, MarshalAs(UnmanagedType.BStr)]String argProjectGUID, [MarshalAs(UnmanagedType.I1)]out Boolean argValue, [MarshalAs(UnmanagedType.BStr)]out String argErrorMsg);
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean SetProjectConflictPreventionWarningsEnabled([In, MarshalAs(UnmanagedType.BStr)]String argProjectGUID, [In, MarshalAs(UnmanagedType.I1)] Boolean argValue, [MarshalAs(UnmanagedType.BStr)]out String argErrorMsg);
    }
}
