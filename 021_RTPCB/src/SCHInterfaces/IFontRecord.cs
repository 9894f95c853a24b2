/*
 * Declares an IUnknown-based COM interface of eight DoNotUse_ members, none with arguments or
 * results.
 */
namespace SCHInterfaces
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    [ComVisible(true), Guid("8FB3D296-D170-4B9E-8260-8A817A167C31"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IFontRecord
    {
        /// <summary>
        /// The numeric suffixes 0 to 7 match declaration order, which is also vtable slot order, so
        /// moving a member breaks both.
        /// </summary>
        void DoNotUse_GetState_Rotation_0();
        void DoNotUse_GetState_Size_1();
        void DoNotUse_GetState_Italic_2();
        void DoNotUse_GetState_Bold_3();
        void DoNotUse_GetState_UnderLine_4();
        void DoNotUse_GetState_StrikeOut_5();
        void DoNotUse_GetState_SaveFlag_6();
        void DoNotUse_GetState_FontName_7();
    }
}
