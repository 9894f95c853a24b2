/*
 * Declares COM-visible, IUnknown-based interfaces through which callers exchange EDMS tags, simple
 * parameters, task assignment data, search templates and settings. The Guid attribute on each
 * interface fixes the interface ID that COM clients query for. Because each interface derives only
 * from IUnknown, the order in which methods are declared sets their vtable slots, so reordering,
 * inserting or removing a member changes the binary layout every native client relies on. Value
 * objects expose paired Get/Set accessors, and list interfaces expose a count, an index accessor,
 * Add and Clear.
 */
using RT_CommonInterfaces;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Rt_EDMS
{
    /// <summary>
    /// Performs all Tag operations.
    /// </summary> 
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("F54F5E72-99C3-478B-A67C-46E200ECEA79")]
    public interface IEDMS_Tag
    {
        /// <summary>
        /// Strings cross the boundary as BSTRs, and the flag crosses as a one-byte bool
        /// (UnmanagedType.I1), so a native caller passes a single byte rather than a four-byte
        /// BOOL.
        /// </summary>
        void SetGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetIsActive([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetName([MarshalAs(UnmanagedType.BStr)] string argValue);
        /// <summary>
        /// Each getter returns a BSTR allocated by the callee, and under COM rules a native caller
        /// frees it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)] string GetGUID();
        [return: MarshalAs(UnmanagedType.I1)] bool GetIsActive();
        [return: MarshalAs(UnmanagedType.BStr)] string GetName();
    }

    /// <summary>
    /// Performs all Tag List Operations
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("67170654-7B85-4973-A730-5B591BBE06F8")]
    public interface IEDMS_Tags
    {
        /// <summary>
        /// The interface has no enumerator, so callers walk the list by reading this count and
        /// calling GetTag with each index.
        /// </summary>
        int GetTagCount();
        [return: MarshalAs(UnmanagedType.Interface)] IEDMS_Tag GetTag(int argIndex);
        /// <summary>
        /// [In] marshals the interface pointer into the callee only, and nothing is marshaled back
        /// to the caller.
        /// </summary>
        void Add([In, MarshalAs(UnmanagedType.Interface)] IEDMS_Tag argTag);
        void Clear();
    }

    /// <summary>
    /// Performs all TaskAllowedAssigns operations.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("9CA1169F-C516-4792-B14B-694A072874D8")]
    public interface IEDMS_TaskAllowedAssigns
    {
        /// <summary>
        /// Users, roles and rules are each read and written as a whole IEDMS_DictionaryWideString
        /// interface rather than entry by entry.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] IEDMS_DictionaryWideString GetUsers();
        void SetUsers([MarshalAs(UnmanagedType.Interface)] IEDMS_DictionaryWideString argValue);
        [return: MarshalAs(UnmanagedType.Interface)] IEDMS_DictionaryWideString GetRoles();
        void SetRoles([MarshalAs(UnmanagedType.Interface)] IEDMS_DictionaryWideString argValue);
        [return: MarshalAs(UnmanagedType.Interface)] IEDMS_DictionaryWideString GetRules();
        void SetRules([MarshalAs(UnmanagedType.Interface)] IEDMS_DictionaryWideString argValue);
    }

    /// <summary>
    /// Performs all TaskAssignmentRule operations.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("35DF0E7A-E33A-465D-9EE7-D42BBFE41519")]
    public interface IEDMS_TaskAssignmentRule
    {
        /// <summary>
        /// Clone returns the copy as a separate interface pointer, and what it duplicates is
        /// decided by the implementation.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] IEDMS_TaskAssignmentRule Clone();
        void SetGUID([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetGroups([In, MarshalAs(UnmanagedType.Interface)] IEDMS_TaskAssignmentRuleGroupList argValue);
        /// <summary>
        /// The modified flag is set and read explicitly through this pair, as a one-byte bool like
        /// the other flags.
        /// </summary>
        void SetIsModified([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.BStr)] string GetGUID();
        [return: MarshalAs(UnmanagedType.Interface)] IEDMS_TaskAssignmentRuleGroupList GetGroups();
        /// <summary>
        /// GetApplience has no matching setter here, so through this interface the attribute list
        /// can only be read.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] IEDMS_TaskAttributeList GetApplience();
        [return: MarshalAs(UnmanagedType.I1)] bool GetIsModified();
    }

    /// <summary>
    /// A SimpleParameter object
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("DF5B9B2B-4FA3-4F50-9B0F-791BA7778409")]
    public interface IEDMS_SimpleParameter
    {
        /// <summary>
        /// This has the same getter and setter layout as IEDMS_Tag, with both name and value
        /// carried as BSTRs.
        /// </summary>
        void SetName([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetValue([MarshalAs(UnmanagedType.BStr)] string argValue);
        [return: MarshalAs(UnmanagedType.BStr)] string GetName();
        [return: MarshalAs(UnmanagedType.BStr)] string GetValue();

    }

    /// <summary>
    /// Performs all SimpleParameters operations.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("5E3D64C9-29CB-4FD4-A02D-23EAB6B925A0")]
    public interface IEDMS_SimpleParameters
    {
        /// <summary>
        /// This follows the same count, index, Add and Clear pattern as IEDMS_Tags, so the same
        /// enumeration loop applies.
        /// </summary>
        int GetSimpleParameterCount();
        [return: MarshalAs(UnmanagedType.Interface)] IEDMS_SimpleParameter GetSimpleParameter(int argIndex);
        void Add([In, MarshalAs(UnmanagedType.Interface)] IEDMS_SimpleParameter argSimpleParameter);
        void Clear();
    }

    /// <summary>
    /// Performs all SearchTemplatesService operations.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("70F47171-DF8B-4ADD-90D6-2A2700C4BB2D")]
    public interface IEDMS_SearchTemplatesService
    {
        /// <summary>
        /// Templates and sharings are obtained from the Create methods, then passed back as [In]
        /// interfaces to the Add, Update and Delete calls.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] IEDMS_SearchTemplate CreateSearchTemplate();
        /// <summary>
        /// Most calls here return a one-byte bool and fill out BSTR parameters, so a C# caller must
        /// declare locals for every out string even if it ignores them.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)] bool AddSearchTemplate([In, MarshalAs(UnmanagedType.Interface)] IEDMS_SearchTemplate argTemplate, [MarshalAs(UnmanagedType.BStr)] out string argTemplateGUID, [MarshalAs(UnmanagedType.BStr)] out string argErrorMsg);
        [return: MarshalAs(UnmanagedType.I1)] bool UpdateSearchTemplate([In, MarshalAs(UnmanagedType.Interface)] IEDMS_SearchTemplate argTemplate, [MarshalAs(UnmanagedType.BStr)] out string argErrorMsg);
        [return: MarshalAs(UnmanagedType.I1)] bool DeleteSearchTemplate([In, MarshalAs(UnmanagedType.Interface)] IEDMS_SearchTemplate argTemplate, [MarshalAs(UnmanagedType.BStr)] out string argErrorMsg);
        /// <summary>
        /// Pair this accessor with GetSearchTemplatesCount to walk the templates by index.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] IEDMS_SearchTemplate GetSearchTemplates([In] int argIndex);
        int GetSearchTemplatesCount();
        [return: MarshalAs(UnmanagedType.Interface)] IEDMS_SearchTemplateSharing CreateSearchTemplateSharing();
        [return: MarshalAs(UnmanagedType.I1)] bool AddSharing([In, MarshalAs(UnmanagedType.Interface)] IEDMS_SearchTemplateSharing argTemplateSharing, [MarshalAs(UnmanagedType.BStr)] out string argErrorMsg);
        [return: MarshalAs(UnmanagedType.I1)] bool DeleteSharing([In, MarshalAs(UnmanagedType.Interface)] IEDMS_SearchTemplateSharing argTemokateSharing, [MarshalAs(UnmanagedType.BStr)] out string argErrorMsg);
        /// <summary>
        /// argForceRefresh is passed in as a one-byte bool alongside the out error string.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)] bool LoadSearchTemplates([In, MarshalAs(UnmanagedType.I1)] bool argForceRefresh, [MarshalAs(UnmanagedType.BStr)] out string argErrorMsg);
        [return: MarshalAs(UnmanagedType.Interface)] IEDMS_SearchTemplate GetSearchTemplateByGUID([In, MarshalAs(UnmanagedType.BStr)] string argTemplateGUID, [MarshalAs(UnmanagedType.BStr)] out string argErrorMsg);
        /// <summary>
        /// This member still takes a vtable slot, and removing it would shift
        /// HasPermissionOnTemplate and every later method to the wrong slot.
        /// </summary>
        void DoNotUse_GetSearchTemplateSharing_11();
        /// <summary>
        /// argAccessRights is passed by value as a plain 32-bit int.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)] bool HasPermissionOnTemplate([In, MarshalAs(UnmanagedType.BStr)] string argTemplateGUID, [In] int argAccessRights, [MarshalAs(UnmanagedType.BStr)] out string argErrorMsg);
        [return: MarshalAs(UnmanagedType.Interface)] IEDMS_SearchTemplateHead CreateSearchTemplateHead();
        /// <summary>
        /// This is the only method here with no return value or out parameter.
        /// </summary>
        void RegisterSavedSearchShortcuts([MarshalAs(UnmanagedType.I1)] bool argIsStartup);
    }

    /// <summary>
    /// Performs all SettingsService operations
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("99B1CEC9-471E-4ABF-8344-D39D918D2501")]
    public interface IEDMS_SettingsService
    {
        /// <summary>
        /// SetSettings and GetSettings handle several settings in one call, while SetSetting and
        /// GetSetting handle a single named value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)] bool SetSettings([In, MarshalAs(UnmanagedType.Interface)] IEDMS_DictionaryWideString argSettings, [MarshalAs(UnmanagedType.BStr)] out string argErrorMsg);
        /// <summary>
        /// The requested names go in as an IWideStrings list, and the results come back through an
        /// out dictionary interface pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)] bool GetSettings([In, MarshalAs(UnmanagedType.Interface)] IWideStrings argSettingsNames, [MarshalAs(UnmanagedType.Interface)] out IEDMS_DictionaryWideString argSettings, [MarshalAs(UnmanagedType.BStr)] out string argErrorMsg);
        [return: MarshalAs(UnmanagedType.I1)] bool SetSetting([In, MarshalAs(UnmanagedType.BStr)] string argSettingName, [In, MarshalAs(UnmanagedType.BStr)] string argSettingValue, [MarshalAs(UnmanagedType.BStr)] out string argErrorMsg);
        /// <summary>
        /// The value and the error text both come back as out BSTRs next to the bool result.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)] bool GetSetting([In, MarshalAs(UnmanagedType.BStr)] string argSettingName, [MarshalAs(UnmanagedType.BStr)]out string argSettingValue, [MarshalAs(UnmanagedType.BStr)] out string argErrorMsg);
    }
}
