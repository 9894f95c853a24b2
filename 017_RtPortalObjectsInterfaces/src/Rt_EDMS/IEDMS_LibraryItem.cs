/*
 * Mutable record for one library item. Created time, creator GUID, item GUID and revision GUID
 * each have a setter and a getter, while tags can only be read, as an IEDMS_Tags object.
 * IEDMS_LibraryItems holds these records, and IEDMS_LibraryService.CreateItem returns one.
 */
namespace Rt_EDMS
{
    [System.Runtime.InteropServices.GuidAttribute("39501150-0494-4FAF-8C2D-E14CC3DFADF7")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public interface IEDMS_LibraryItem
    {
        /// <summary>
        /// CreatedAt crosses COM as a double, and this declaration does not fix its time format, so
        /// whoever sets it and whoever reads it must agree on one.
        /// </summary>
        void SetCreatedAt(double argValue);
        void SetCreatedByGUID([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetGUID([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetRevisionGUID([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        double GetCreatedAt();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetCreatedByGUID();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetGUID();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetRevisionGUID();
        /// <summary>
        /// There is no matching setter. IEDMS_LibraryService.UpdateItemTags offers tag updates
        /// keyed by a library item ID.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IEDMS_Tags GetTags();
    }

}
