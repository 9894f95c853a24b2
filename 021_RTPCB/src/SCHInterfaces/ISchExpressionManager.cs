/*
 * Exposes to COM one method that takes a BSTR string, a TObjectAttribute value and a document
 * collection interface, and returns nothing.
 */
using System.Runtime.InteropServices;

namespace SCHInterfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("6E873FAD-E565-4A4E-AC29-EB7EE9CC1DB0")]
    public interface ISchExpressionManager
    {
        void ShowSmartEdit([MarshalAs(UnmanagedType.BStr)] string argSpecialString, Rt_Schematic.TObjectAttribute argEditedAtribute, [MarshalAs(UnmanagedType.Interface)] ISchDocumentCollection argDocumentCollection);
    }
}
