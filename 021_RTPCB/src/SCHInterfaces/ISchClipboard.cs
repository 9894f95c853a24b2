/*
 * Declares a COM interface, reached through IUnknown under a fixed GUID, whose twenty-nine methods
 * take no arguments and return nothing; each name's numeric suffix equals its zero-based position
 * in declaration order.
 */
using System;
using System.Runtime.InteropServices;

namespace SCHInterfaces
{
    /// <summary>
    /// With an IUnknown-only base, each method's vtable slot follows declaration order, so
    /// inserting, removing or reordering members shifts every later slot.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("C07EA357-6401-4395-AD2F-319971ECAF84")]
    public interface ISchClipboard
    {
        /// <summary>
        /// First own method, placed right after the three IUnknown slots.
        /// </summary>
        void DoNotUse_GetState_SheetEntriesOnly_0();

        void DoNotUse_GetState_HarnessEntriesOnly_1();

        void DoNotUse_GetState_CopyPinsOnly_2();

        void DoNotUse_GetState_HighLevelCodeEntriesOnly_3();

        void DoNotUse_SetState_SheetEntriesOnly_4();

        void DoNotUse_SetState_HarnessEntriesOnly_5();

        void DoNotUse_SetState_HighLevelCodeEntriesOnly_6();

        void DoNotUse_DoSelectionClear_7();

        void DoNotUse_DoSelectionCopy_8();

        void DoNotUse_DoSelectionCut_9();

        void DoNotUse_DoSelectionPaste_10();

        void DoNotUse_DoSelectionMove_11();

        void DoNotUse_DoSelectionQuickReplicate_12();

        void DoNotUse_DoCopyComponents_13();

        void DoNotUse_DoPasteComponents_14();

        void DoNotUse_DoPasteArray_15();

        void DoNotUse_DoRubberStamp_16();

        void DoNotUse_NothingToPaste_17();

        void DoNotUse_MoveContainerTo_18();

        void DoNotUse_SetContainerLocation_19();

        void DoNotUse_ClipboardContainer_20();

        void DoNotUse_CopyTo_21();

        void DoNotUse_ContainsOnlyLibraryObjects_22();

        void DoNotUse_ContainsOnlyOpenBusObjects_23();

        void DoNotUse_ContainsNonSchematicObjects_24();

        void DoNotUse_InRubberStampMode_25();

        void DoNotUse_ContainsOnlyObjects_26();

        void DoNotUse_I_ObjectAddress_27();

        /// <summary>
        /// Adding members after this one keeps existing slots in place.
        /// </summary>
        void DoNotUse_GetHandle_28();
    }
}
