/*
 * Defines a COM search interface made of nine void methods that each take one bool, named for
 * power, ground and a single Pbx switch, plus a Search getter that returns the result as a
 * VARIANT.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Lordalia.DE
{
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("30BD212F-0C35-4D14-B3D2-DD0216B1B5FA")]
    public interface IZDG_SrchPwrGnd
    {
        /// <summary>
        /// None of the switches returns a value, so their effect can be seen only through Search.
        /// </summary>
        [DispId(0x60020000)]
        void DfltPwr([In]bool __MIDL__IZDG_SrchPwrGnd0000);
        [DispId(0x60020001)]
        void CompPwr([In]bool __MIDL__IZDG_SrchPwrGnd0001);
        [DispId(0x60020002)]
        void CPinPwr([In]bool __MIDL__IZDG_SrchPwrGnd0002);
        [DispId(0x60020003)]
        void NetKPwr([In]bool __MIDL__IZDG_SrchPwrGnd0003);
        [DispId(0x60020004)]
        void DfltGnd([In]bool __MIDL__IZDG_SrchPwrGnd0004);
        [DispId(0x60020005)]
        void CompGnd([In]bool __MIDL__IZDG_SrchPwrGnd0005);
        [DispId(0x60020006)]
        void CPinGnd([In]bool __MIDL__IZDG_SrchPwrGnd0006);
        [DispId(0x60020007)]
        void NetKGnd([In]bool __MIDL__IZDG_SrchPwrGnd0007);
        [DispId(0x60020008)]
        void CompPbx([In]bool __MIDL__IZDG_SrchPwrGnd0008);
        /// <summary>
        /// Search is a property, so just reading it, for example in a debugger watch, starts the
        /// unmanaged search.
        /// </summary>
        [DispId(0x60020009)]
        object Search { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x60020009)] [return: MarshalAs(UnmanagedType.Struct)]get; }

    }
}
