/*
 * Declares the COM interface for a map-definer object, derived from ISch_BasicContainer, whose
 * signatures pair one interface designator string with a list of implementation designator
 * strings. It repeats the base container members so they hold slots in this interface's own
 * vtable, then appends the designator accessors. The implementation list is read by count and
 * index or as one string, and is written either by clearing it and adding entries one at a time or
 * by setting everything from one string.
 */
using System;
using System.Runtime.InteropServices;
using Basic;
using RT_Workspace;
using rt_basic;

namespace Rt_Schematic
{
    /// <summary>
    /// Native callers bind by slot position, so the order below must match the order they were
    /// built against; new members belong at the end.
    /// </summary>
    [ComVisible(true)]
    [Guid("378FDDE3-B5FC-407B-A1D4-2D26B0164555")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_MapDefiner : ISch_BasicContainer
    {
        void SetState_Text([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_UniqueId([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        TObjectId GetState_ObjectId();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_BasicContainer GetState_SchBasicContainer();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_Document GetState_OwnerSchDocument();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Text();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Handle();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_UniqueId();

        void AddSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);

        void AddAndPositionSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);

        void RemoveSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);

        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_Iterator SchIterator_Create();

        void SchIterator_Destroy([MarshalAs(UnmanagedType.Interface)] ref ISch_Iterator argIterator);

        void DeleteAll();

        void FreeAllContainedObjects();

        void SetState_Default(TUnitSystem argUnit);

        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser();

        void PreProcess_Import_FromUser();

        void PostProcess_Import_FromUser();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_IdentifierString();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_DescriptionString();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_BasicContainer Replicate();

        [return: MarshalAs(UnmanagedType.BStr)]
        string ExportToParameters();

        void SetState_Designator_Interface(
            [MarshalAs(UnmanagedType.BStr)] string argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Designator_Interface();

        int GetState_Designator_ImplementationCount();

        /// <summary>
        /// Pair this with GetState_Designator_ImplementationCount to walk the list; what happens
        /// for an index outside that count is decided by the implementation, not by this
        /// declaration.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Designator_Implementation(int argIndex);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Designators_Implementation_AsString();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTrivial();

        /// <summary>
        /// Clearing and then calling SetState_Designator_ImplementationAdd once per entry rebuilds
        /// the list; SetState_AllFromString does the same job in one call from text.
        /// </summary>
        void SetState_Designator_ImplementationClear();

        void SetState_Designator_ImplementationAdd(
            [MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_AllFromString(
            [MarshalAs(UnmanagedType.BStr)] string argValue);
    }

}
