/*
 * Declares a COM condition that combines several IEDM_SearchConditionBooleanQueryItem entries.
 * Each entry pairs a sub-condition with an occurrence setting, so conditions can nest into a tree.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_EDMS;

[ComVisible(true)]
[Guid("D3956960-E2BD-4AB9-9AB0-D8AAAAA59F1B")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IEDM_SearchConditionBooleanQuery : IEDM_SearchCondition, IEDM_Object
{
    [return: MarshalAs(UnmanagedType.Interface)]
    new IEDM_Object Replicate();
    void CopyTo(
        [MarshalAs(UnmanagedType.Interface)]
            IEDM_Object argObject);
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_SearchConditionBooleanQueryItem GetItem(
        int argIndex);
    Int32 GetItemCount();

    /// <summary>
    /// Unlike AddCommand on the result interfaces, AddItem takes no argument and returns an item
    /// interface.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_SearchConditionBooleanQueryItem AddItem();
    void ClearItems();
    void DeleteItem(
        Int32 argIndex);
} // IEDM_SearchConditionBooleanQuery
