/*
 * Declares two COM interfaces through which managed code reaches native style objects by vtable.
 * An IStyleEffect hands back its IStyleDetails, and IStyleDetails declares only placeholder
 * members. Both are IUnknown-based, so each member's place in declaration order is its vtable
 * slot. The order and the count of members must therefore match the native object exactly.
 */
using System;
using System.Runtime.InteropServices;

namespace SCHInterfaces
{
    /// <summary>
    /// Each DoNotUse_ member takes no arguments and returns nothing, so it describes no usable
    /// call. It only holds a slot. Its numeric suffix counts slots from 0, right after the three
    /// IUnknown methods, which keeps later members at their native positions.
    /// </summary>
    [ComVisible(true)]
    [Guid("06516E54-B075-46C3-BE0C-9AC14B789C54")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IStyleDetails
    {
        void DoNotUse_GetStyleID_0();
        
        void DoNotUse_GetTextureEnabled_1();
        
        void DoNotUse_SetTextureEnabled_2();
        
        void DoNotUse_GetGradientEnabled_3();
        
        void DoNotUse_SetGradientEnabled_4();
        
        void DoNotUse_GetGradientMode_5();
        
        void DoNotUse_SetGradientMode_6();
        
        void DoNotUse_GetGradientDarken_7();
        
        void DoNotUse_SetGradientDarken_8();
        
        void DoNotUse_SetGradientDepth_9();
        
        void DoNotUse_GetGradientDepth_10();
        
        void DoNotUse_GetShadowEnabled_11();
        
        void DoNotUse_SetShadowEnabled_12();
        
        void DoNotUse_GetShadowColor_13();
        
        void DoNotUse_SetShadowColor_14();
        
        void DoNotUse_GetShadowOpacity_15();
        
        void DoNotUse_SetShadowOpacity_16();
        
        void DoNotUse_GetShadowBlur_17();
        
        void DoNotUse_SetShadowBlur_18();
        
        void DoNotUse_GetShadowDistance_19();
        
        void DoNotUse_SetShadowDistance_20();
        
        void DoNotUse_GetShadowAngleInDegrees_21();
        
        void DoNotUse_SetShadowAngleInDegrees_22();
        
        void DoNotUse_GetGlowEnabled_23();
        
        void DoNotUse_SetGlowEnabled_24();
        
        void DoNotUse_GetGlowColor_25();
        
        void DoNotUse_SetGlowColor_26();
        
        void DoNotUse_GetGlowOpacity_27();
        
        void DoNotUse_SetGlowOpacity_28();
        
        void DoNotUse_GetGlowSize_29();
        
        void DoNotUse_SetGlowSize_30();
        
        void DoNotUse_GetReflectionEnabled_31();
        
        void DoNotUse_SetReflectionEnabled_32();
        
        void DoNotUse_GetReflectionOffset_33();
        
        void DoNotUse_SetReflectionOffset_34();
        
        void DoNotUse_GetReflectionOpacity_35();
        
        void DoNotUse_SetReflectionOpacity_36();
        
        void DoNotUse_GetReflectionOrientation_37();
        
        void DoNotUse_SetReflectionOrientation_38();
        
        void DoNotUse_GetReflectionDepth_39();
        
        void DoNotUse_SetReflectionDepth_40();
        
        void DoNotUse_GetTransparencyEnabled_41();
        
        void DoNotUse_SetTransparencyEnabled_42();
        
        void DoNotUse_GetTransparencyAmount_43();
        
        void DoNotUse_SetTransparencyAmount_44();
    }
    
    [ComVisible(true)]
    [Guid("91DBC2B6-AD3B-4A71-9443-A6D4919ECBE9")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IStyleEffect
    {
        /// <summary>
        /// Slot 0 of this interface. The native result comes back as an interface pointer, and the
        /// runtime wraps it so the caller gets an IStyleDetails directly. A null pointer arrives as
        /// null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IStyleDetails GetState_StyleDetails();
        
        /// <summary>
        /// The placeholder keeps slot 1 occupied, so any member appended later starts at slot 2 as
        /// the native layout requires.
        /// </summary>
        void DoNotUse_GetShapeEffect_1();
    }
}
