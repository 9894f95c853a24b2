/*
 * Declares a COM view of a search filter made only of getters. It exposes a GUID, folders, typed
 * parameters with optional ranges, facet parameters, component type GUIDs and a full-text string.
 * Each list is read through a count method and getters that take an Int32 index. Unlike the other
 * interfaces here, it does not derive from IEDM_Object and has no Replicate or CopyTo.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_EDMS;

[ComVisible(true)]
[Guid("19345FDC-2178-4110-A63F-67AFB03B3986")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IEDM_SearchFilter
{
    [return: MarshalAs(UnmanagedType.BStr)]
    String GetGUID();
    Int32 GetFolderCount();
    [return: MarshalAs(UnmanagedType.BStr)]
    String GetFolderGUID(
        Int32 argIndex);
    [return: MarshalAs(UnmanagedType.BStr)]
    String GetFolderPath(
        Int32 argIndex);
    Int32 GetParameterCount();
    [return: MarshalAs(UnmanagedType.BStr)]
    String GetParameterName(
        Int32 argIndex);
    [return: MarshalAs(UnmanagedType.BStr)]
    String GetParameterValue(
        Int32 argIndex);
    [return: MarshalAs(UnmanagedType.BStr)]
    String GetParameterType(
        Int32 argIndex);
    /// <summary>
    /// GetParameterValues returns its values as one BSTR, while GetFacetParameterValues returns an
    /// RT_CommonInterfaces.IStrings collection.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    String GetParameterValues(
        Int32 argIndex);
    /// <summary>
    /// Range limits come back as Double, with separate I1 flags that say whether each bound is
    /// included.
    /// </summary>
    Double GetParameterMinValue(
        Int32 argIndex);
    [return: MarshalAs(UnmanagedType.I1)]
    Boolean GetParameterMinInclude(
        Int32 argIndex);
    Double GetParameterMaxValue(
        Int32 argIndex);
    [return: MarshalAs(UnmanagedType.I1)]
    Boolean GetParameterMaxInclude(
        Int32 argIndex);
    [return: MarshalAs(UnmanagedType.I1)]
    Boolean GetParameterColumnShow(
        Int32 argIndex);
    Int32 GetFacetParameterCount();
    [return: MarshalAs(UnmanagedType.BStr)]
    String GetFacetParameterName(
        Int32 argIndex);
    [return: MarshalAs(UnmanagedType.BStr)]
    String GetFacetParameterType(
        Int32 argIndex);
    [return: MarshalAs(UnmanagedType.Interface)]
    RT_CommonInterfaces.IStrings GetFacetParameterValues(
        Int32 argIndex);
    Int32 GetComponentTypeCount();
    [return: MarshalAs(UnmanagedType.BStr)]
    String GetComponentTypeGUID(
        Int32 argIndex);
    [return: MarshalAs(UnmanagedType.BStr)]
    String GetFullTextSearchString();
} // IEDM_SearchFilter
