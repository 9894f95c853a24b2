/*
 * Declares the ADODB COM Error interface so managed code can read a native error object's
 * Description text.
 */
namespace ADODB
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("00000500-0000-0010-8000-00AA006D2EA4"), TypeLibType((short) 0x1000)]
    [DefaultMember("Description"), ComImport]
    public interface Error
    {
        [DispId(0)]
        string Description
        {
            // The getter has no managed body; the runtime forwards it to the COM object and
            // marshals the returned BSTR into a string.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(0)]
            get;
        }
    }
}
