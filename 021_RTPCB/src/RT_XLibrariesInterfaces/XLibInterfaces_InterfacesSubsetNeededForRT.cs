/*
 * Declares COM interfaces for reading entities and their metadata. An entity exposes ids,
 * revision, source, display name, a read-only flag, a properties dictionary and a category id. A
 * provider lists all entities or those of one type, or fetches an entity or its reference by id. A
 * reference carries an id and a name, and the file also declares enum type metadata with its
 * values and an enum value id. An entity returns its reference and a reference returns its entity,
 * so code can pass between the two either way.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_XLibrariesInterfaces
{
    /// <summary>
    /// InterfaceIsIUnknown exposes these methods through the vtable only, with no IDispatch, in
    /// declaration order, and the Guid fixes the interface id; adding, removing or reordering a
    /// method moves later slots under existing callers.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("9D45419E-1C75-479E-9344-C98C8AE59317")]
    public interface IXLibEntity : IXLibObject
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Id();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_TypeId();
        int GetState_RevisionId();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Source();
        [return: MarshalAs(UnmanagedType.Interface)]
        IXLibEntityReference GetState_Reference();
        [return: MarshalAs(UnmanagedType.Interface)]
        IXLibTypeMetadata GetState_TypeMetadata();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_DisplayName();
        /// <summary>
        /// I1 marshals the flag as a single byte rather than the wider default COM boolean.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsReadOnly();
        [return: MarshalAs(UnmanagedType.Interface)]
        IXLibReadOnlyDictionaryByString GetState_Properties();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_CategoryId();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("7972CE15-9E60-4E6C-816F-17371D1684FB")]
    public interface IXLibEntityProvider : IXLibObject
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IXLibReadOnlyList GetAllEntities();
        [return: MarshalAs(UnmanagedType.Interface)]
        IXLibReadOnlyList GetEntitiesOfType([MarshalAs(UnmanagedType.BStr), In] string argTypeId);
        [return: MarshalAs(UnmanagedType.Interface)]
        IXLibEntity GetEntity([MarshalAs(UnmanagedType.BStr), In] string argEntityId);
        [return: MarshalAs(UnmanagedType.Interface)]
        IXLibEntityReference GetEntityReference([MarshalAs(UnmanagedType.BStr), In] string argEntityId);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("E4FE241B-FA54-4295-9CFC-CFA6DDF8DD87")]
    public interface IXLibEntityReference : IXLibObject
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Id();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Name();
        /// <summary>
        /// Returns an IXLibEntity, whose GetState_Reference returns this interface type again.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IXLibEntity GetState_Entity();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("F9D69E15-8C35-485B-A9F4-317F8C0053F5")]
    public interface IXLibEnumTypeMetadata : IXLibObject
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Id();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_EnumName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Source();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsMetadataReadOnly();
        [return: MarshalAs(UnmanagedType.Interface)]
        IXLibLString GetState_DisplayName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ActualDisplayName();
        [return: MarshalAs(UnmanagedType.Interface)]
        IXLibLString GetState_Description();
        int GetState_DefaultOrdering();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ValueTypeName();
        [return: MarshalAs(UnmanagedType.Interface)]
        IXLibReadOnlyDictionaryByString GetState_Values();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("5CD69495-091A-4555-9ABC-8E8ACF4E650E")]
    public interface IXLibEnumValueId : IXLibObject
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_EnumTypeId();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_EnumTypeExtensionId();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Name();
    }
}
