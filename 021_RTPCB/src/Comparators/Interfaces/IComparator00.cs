/*
 * Declares COM-visible interfaces for a comparison result. A list pair gives matched target and
 * reference objects by index, plus the unmatched objects on each side. A component variant adds
 * mapping and link checks, an options interface steers matching, and a single matched pair carries
 * its score. Every interface is IUnknown-based, so each method's position fixes its vtable slot,
 * and reordering methods changes the binary contract.
 */
using System;
using System.Runtime.InteropServices;
using Rt_IDMObjectList;
using RT_Workspace;
namespace Comparators.Interfaces {
    /// <summary>
    /// Repeats all seven IListPair members in the same order before its own two, because the base
    /// interface's methods do not appear in this vtable.
    /// </summary>
    [Guid("80B5CAA6-64C8-41D0-A5DA-3936F4392C60"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IListPair_Components : Comparators.Interfaces.IListPair {
        int GetMatchedPairCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        Comparators.Interfaces.IMatchedPair GetMatchedPair(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_IDMObjectList.IDMObjectList GetUnMatchedObjects_Target();
        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_IDMObjectList.IDMObjectList GetUnMatchedObjects_Reference();
        void Clear();

        [return: MarshalAs(UnmanagedType.I1)]
        bool RunExt();
        void RunMapByUniqueId_UseSearchLists();

        /// <summary>
        /// The failed and total component counts come back through out parameters, alongside the
        /// one-byte boolean result.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool RunTestUnmatchedLinksFound(out int argFailedComponentCount, out int argTotalComponentCount);
    }

    [Guid("98FAA85A-32F7-4A64-AF49-2F07D41DEA9E"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IListPair {
        int GetMatchedPairCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        Comparators.Interfaces.IMatchedPair GetMatchedPair(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_IDMObjectList.IDMObjectList GetUnMatchedObjects_Target();
        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_IDMObjectList.IDMObjectList GetUnMatchedObjects_Reference();
        void Clear();

        [return: MarshalAs(UnmanagedType.I1)]
        bool RunExt();
    }

    /// <summary>
    /// Each getter has a matching setter of the same type. ExportToParameterString and
    /// ImportFromParameterString move the whole option set through one BSTR.
    /// </summary>
    [Guid("ADF312D3-25EB-41EA-AF06-EC19BEDC9115"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IComparisonOption {
        int GetMinMatchPercentage();
        int GetMinMatchCount();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetUseNameMatching();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetShowMatchDialog();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIncludeAllRules();
        RT_Workspace.TWorkspaceObjectId GetObjectKind();
        void SetMinMatchPercentage(int argValue);
        void SetMinMatchCount(int argValue);
        void SetUseNameMatching([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetShowMatchDialog([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetIncludeAllRules([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetObjectKind(RT_Workspace.TWorkspaceObjectId argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string ExportToParameterString();
        void ImportFromParameterString([In][MarshalAs(UnmanagedType.BStr)] string argParams);
    }

    [Guid("EF9A91E8-057A-4546-8AEA-4B8762ED617F"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMatchedPair {
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_Workspace.IDMObject GetTargetObject();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_Workspace.IDMObject GetReferenceObject();
        double GetMatchingScore();
    }

}
