/*
 * Declares one IUnknown-based COM interface over a parameter list: a modified flag, a length,
 * copying the contents into a caller buffer or into another list, clearing, and a begin and end
 * pair.
 */
namespace RT_ParameterList
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;
    using System.Text;

    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("ECE51DBF-8F11-4508-B474-69375CF5DC18")]
    public interface IParameterList
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_Modified();
        void Set_Modified([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// The number ending each DoNotUse_ name equals that member's zero-based position in the
        /// interface. Deleting or reordering any member would shift every later vtable slot.
        /// </summary>
        void DoNotUse_SetState_FromPChar_2();
        void DoNotUse_SetState_FromString_3();
        void DoNotUse_SetState_Parameter_4();
        void DoNotUse_SetState_RemoveParameter_5();
        void DoNotUse_GetState_Parameter_6();
        int Length();
        /// <summary>
        /// The callee sees a wide-char buffer sized from the StringBuilder's capacity, so set that
        /// capacity to at least argLength.
        /// </summary>
        void CopyToPChar([In, Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder argP, [In] int argLength);
        void DoNotUse_AsAnsiString_9();
        void DoNotUse_AsString_10();
        void CopyTo([In, MarshalAs(UnmanagedType.Interface)] IParameterList argDestination);
        void DoNotUse_ReadFromStream_12();
        void DoNotUse_WriteToStream_13();
        void DoNotUse_AddCR_14();
        void Clear();
        void BeginFastParamList();
        void EndFastParamList();
        void DoNotUse_GetHash_18();
    }
}
