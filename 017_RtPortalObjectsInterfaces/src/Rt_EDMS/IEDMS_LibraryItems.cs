/*
 * Indexed, growable collection of IEDMS_LibraryItem, handed out by IEDMS_LibraryService.GetItems.
 * Read it by pairing GetLibraryItemCount with GetLibraryItem.
 */
namespace Rt_EDMS
{
    [System.Runtime.InteropServices.GuidAttribute("C1032847-66F8-47A5-A6C9-6BB6483DAF11")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public interface IEDMS_LibraryItems
    {
        int GetLibraryItemCount();
        /// <summary>
        /// This declaration fixes neither the index base nor what happens on an out-of-range index.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IEDMS_LibraryItem GetLibraryItem(int argIndex);
        void Add([System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IEDMS_LibraryItem argLibraryItem);
        void Clear();
    }

}
