/*
 * Declares the dual COM interface through which .NET code reads a dialog's name, caption,
 * Application and Parent objects, and reads or sets its visibility. Each call goes to the COM
 * object, and the declaration order fixes the vtable slots used.
 */
using System.Runtime.InteropServices;

namespace Lordalia.LE
{
    [ComImport]
    [Guid("A0D6ABC3-B0F1-11D3-A787-00A0C96E4F98")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IZDG_Dialog : IZDG_Window
    {
        [DispId(1610743808)]
        string Name
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(1610743809)]
        string Caption
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(1610743810)]
        object Application
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(1610743811)]
        object Parent
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(1610743812)]
        bool Visible
        {
            get;
            // The new visibility value is passed into the COM object only; nothing comes back
            // through it.
            [param: In]
            set;
        }
    }
}
