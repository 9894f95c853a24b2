/*
 * Holds counters, elapsed time, a supplier name and a category list for one supplier search.
 * Values go through paired GetState_/SetState_ methods, and categories are appended with
 * AddCategory and read back by position.
 */
using System;
using System.Runtime.InteropServices;
using RT_Supplier;
using RT_CommonInterfaces;

namespace RT_Supplier
{
    [ComVisible(true)]
    [Guid("26E70BB1-E21F-44DE-9A2D-9E3720915065")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISupplierSearchStatistics
    {
        int GetState_RecordCount();

        int GetState_SearchResultCount();

        [return: MarshalAs(UnmanagedType.BStr)]
        string SupplierName();

        void AddCategory([MarshalAs(UnmanagedType.Interface)] ISupplierCategory argCategory);

        int CategoryCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISupplierCategory GetState_Category(int argI);

        /// <summary>
        /// Fills slot 6, as its suffix says, so GetState_ElapsedTime stays at slot 7 in declared
        /// order.
        /// </summary>
        void DoNotUse_GetState_CategoryByName_6();

        int GetState_ElapsedTime();

        void SetState_ElapsedTime(int argValue);

        void SetState_RecordCount(int argValue);

        void SetState_SearchResultCount(int argValue);
    }
}
