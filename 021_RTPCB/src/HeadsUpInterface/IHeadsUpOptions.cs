/*
 * Declares an IUnknown-based COM interface in which every method takes no arguments and returns
 * nothing, so its job is to fix vtable positions rather than to carry data. Methods fill the
 * vtable in declaration order after the three IUnknown slots, and each name ends with its
 * zero-based position, 0 through 62. Getters for the display and lens options come first, then the
 * matching setters, then separate location, section-visibility and lens-geometry entries.
 */
using System;
using System.Runtime.InteropServices;

namespace HeadsUpInterface
{
    /// <summary>
    /// The Guid is the interface ID that callers pass to QueryInterface, so changing it stops an
    /// existing object from answering for this interface.
    /// </summary>
    [ComVisible(true)]
    [Guid("35C56ACB-82A8-4BFC-AC2A-F6D4D2578AD0")]
    [InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
    public interface IHeadsUpOptions
    {
        /// <summary>
        /// Declaration order is the vtable order. Inserting, removing or reordering any line shifts
        /// every slot after it, so a call through a later entry would reach a different native
        /// method. Keep each numeric suffix equal to the method's position when editing.
        /// </summary>
        void DoNotUse_I_ObjectAddress_0();
        void DoNotUse_GetState_Display_1();
        void DoNotUse_GetState_Transparency_2();
        void DoNotUse_GetState_HoverTransparency_3();
        void DoNotUse_GetState_BkColorTop_4();
        void DoNotUse_GetState_BkColorBottom_5();
        void DoNotUse_GetState_BkColorBorder_6();
        void DoNotUse_GetState_UseBkColor_7();
        void DoNotUse_GetState_BrowseMode_HoverTime_8();
        void DoNotUse_GetState_InsertResetsDelta_9();
        void DoNotUse_GetState_ClickResetsDelta_10();
        void DoNotUse_GetState_LensVisible_11();
        void DoNotUse_GetState_LensTracking_12();
        void DoNotUse_GetState_LensElliptical_13();
        void DoNotUse_GetState_LensLocation_14();
        void DoNotUse_GetState_LensOffsetX_15();
        void DoNotUse_GetState_LensOffsetY_16();
        void DoNotUse_GetState_LensRadiusX_17();
        void DoNotUse_GetState_LensRadiusY_18();
        void DoNotUse_GetState_LensZoomMultiplier_19();
        void DoNotUse_GetState_LensSingleLayerMode_20();
        void DoNotUse_GetState_LensAnimateZoom_21();
        void DoNotUse_GetState_LensAutoZoomOnRoute_22();
        void DoNotUse_GetState_LensIncludeShadowPrims_23();
        void DoNotUse_GetState_Tracking_24();
        void DoNotUse_GetState_Location_25();
        void DoNotUse_GetState_OffSetX_26();
        void DoNotUse_GetState_OffSetY_27();
        /// <summary>
        /// Setters start at slot 28 and follow the same order as the getters at slots 1 to 27. For
        /// example, Display is 1 and 28, and OffSetY is 27 and 54.
        /// </summary>
        void DoNotUse_SetState_Display_28();
        void DoNotUse_SetState_Transparency_29();
        void DoNotUse_SetState_HoverTransparency_30();
        void DoNotUse_SetState_BkColorTop_31();
        void DoNotUse_SetState_BkColorBottom_32();
        void DoNotUse_SetState_BkColorBorder_33();
        void DoNotUse_SetState_UseBkColor_34();
        void DoNotUse_SetState_BrowseMode_HoverTime_35();
        void DoNotUse_SetState_InsertResetsDelta_36();
        void DoNotUse_SetState_ClickResetsDelta_37();
        void DoNotUse_SetState_LensVisible_38();
        void DoNotUse_SetState_LensTracking_39();
        void DoNotUse_SetState_LensElliptical_40();
        void DoNotUse_SetState_LensLocation_41();
        void DoNotUse_SetState_LensOffsetX_42();
        void DoNotUse_SetState_LensOffsetY_43();
        void DoNotUse_SetState_LensRadiusX_44();
        void DoNotUse_SetState_LensRadiusY_45();
        void DoNotUse_SetState_LensZoomMultiplier_46();
        void DoNotUse_SetState_LensSingleLayerMode_47();
        void DoNotUse_SetState_LensAnimateZoom_48();
        void DoNotUse_SetState_LensAutoZoomOnRoute_49();
        void DoNotUse_SetState_LensIncludeShadowPrims_50();
        void DoNotUse_SetState_Tracking_51();
        void DoNotUse_SetState_Location_52();
        void DoNotUse_SetState_OffSetX_53();
        void DoNotUse_SetState_OffSetY_54();
        /// <summary>
        /// The Location X and Y setters at slots 55 and 56 have no matching getters in this list,
        /// unlike the paired block above.
        /// </summary>
        void DoNotUse_SetState_Location_X_55();
        void DoNotUse_SetState_Location_Y_56();
        void DoNotUse_GetState_Sections_PopupVisibility_57();
        void DoNotUse_SetState_Sections_PopupVisibility_58();
        void DoNotUse_GetState_Sections_PanelVisibility_59();
        void DoNotUse_SetState_Sections_PanelVisibility_60();
        void DoNotUse_PushLensGeometry_61();
        void DoNotUse_PopLensGeometry_62();
    }
}
