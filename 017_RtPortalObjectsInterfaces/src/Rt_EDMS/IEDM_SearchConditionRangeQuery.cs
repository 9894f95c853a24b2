/*
 * Declares a COM condition that limits a named field to a numeric interval. It has a field type, a
 * Double minimum and maximum, a precision step and one inclusivity flag for each bound.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_EDMS;

[ComVisible(true)]
[Guid("A48C4AA3-D210-45C2-AE52-FE92F709C3B8")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IEDM_SearchConditionRangeQuery : IEDM_SearchCondition, IEDM_Object
{
    [return: MarshalAs(UnmanagedType.Interface)]
    new IEDM_Object Replicate();
    void CopyTo(
        [MarshalAs(UnmanagedType.Interface)]
            IEDM_Object argObject);
    [return: MarshalAs(UnmanagedType.BStr)]
    String GetField();
    void SetField(
        [In]
            [MarshalAs(UnmanagedType.BStr)]
                String argValue);
    TEDM_SearchConditionFieldType GetFieldType();
    void SetFieldType(
        [In]
                TEDM_SearchConditionFieldType argValue);
    /// <summary>
    /// Both bounds are Double whatever the field type, so integer fields pass through floating
    /// point, and integers above 2^53 lose precision.
    /// </summary>
    Double GetMin();
    void SetMin(
        [In]
                Double argValue);
    Double GetMax();
    void SetMax(
        [In]
                Double argValue);
    Int32 GetPrecisionStep();
    void SetPrecisionStep(
        [In]
                Int32 argValue);
    /// <summary>
    /// Each inclusivity flag is a one-byte I1 boolean, so true and false reach the native side as 1
    /// and 0.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    Boolean GetMinInclusive();
    void SetMinInclusive(
        [In]
            [MarshalAs(UnmanagedType.I1)]
                Boolean argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    Boolean GetMaxInclusive();
    void SetMaxInclusive(
        [In]
            [MarshalAs(UnmanagedType.I1)]
                Boolean argValue);
} // IEDM_SearchConditionRangeQuery
