/*
 * Lets native code ask, through an IUnknown-based COM interface, for three display strings about
 * any interface pointer it holds: a type name, a category name and an image resource name, each
 * returned as a BSTR.
 */
using System.Runtime.InteropServices;


namespace CrossInfoInterfaces
{
    [Guid("DD271B5D-7B18-4A4A-99EA-EE0F475B2CF8")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface ICodeExplorerTreeStructure
    {
        /// <summary>
        /// argIntf is marshalled as an interface pointer and arrives here as object, so any COM
        /// object can be passed.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetIntfTypeName([In, MarshalAs(UnmanagedType.Interface)] object argIntf);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetIntfCategoryName([In, MarshalAs(UnmanagedType.Interface)] object argIntf);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetIntfImageResName([In, MarshalAs(UnmanagedType.Interface)] object argIntf);
    }
}
