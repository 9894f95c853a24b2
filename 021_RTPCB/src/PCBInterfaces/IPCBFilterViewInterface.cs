/*
 * COM IUnknown interface for a PCB filter view, declared only as a run of parameterless, void
 * methods whose names describe expression editing, highlight options, scope and masking state,
 * running or resetting the filter, and clipboard actions on filter text.
 */
using System;
using System.Runtime.InteropServices;

namespace PCBInterfaces
{
    [Guid("897FD815-EA2F-47A0-84AA-253BD92F4869")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPCBFilterViewInterface
    {
        /// <summary>
        /// Each member takes up one vtable slot in declaration order, and its trailing number
        /// matches its position from 0 to 18, so inserting, removing or reordering entries moves
        /// every later slot as the native side sees it.
        /// </summary>
        void DoNotUse_ExpressionEditor_SetCurrent_0();
        void DoNotUse_ExpressionEditor_GetCurrent_1();
        void DoNotUse_HighlightOption_Zoom_2();
        void DoNotUse_HighlightOption_Select_3();
        void DoNotUse_HighlightOption_Mask_4();
        void DoNotUse_HighlightOption_ClearExisting_5();
        void DoNotUse_HighlightOption_WholeLibrary_6();
        void DoNotUse_GetState_ShowScopeOptions_7();
        void DoNotUse_SetState_ShowScopeOptions_8();
        void DoNotUse_GetState_ShowMaskingOptions_9();
        void DoNotUse_SetState_ShowMaskingOptions_10();
        void DoNotUse_HighlightOption_Mask3State_11();
        void DoNotUse_RunFilter_12();
        void DoNotUse_UpdateLayerClassList_13();
        void DoNotUse_ResetFilter_14();
        void DoNotUse_GetState_SelectedFilterText_15();
        void DoNotUse_CutFilterText_16();
        void DoNotUse_CopyFilterText_17();
        void DoNotUse_PasteFilterText_18();
    }
}
