/*
 * Defines the commands a document accepts for dragged supplier data: links, links with parameters,
 * imported source relationships, parameters and datasheet links. Each action method has a
 * GetState_ partner that takes the same drag object first. The partner reports through ref
 * arguments whether the command is enabled, checked and visible, and what caption it shows.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_SupplierManager
{
    [ComVisible(true)]
    [Guid("AA022183-372D-4D2C-BDFA-C62261FA845D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISupplierLinkDocument
    {
        /// <summary>
        /// The ref arguments go in holding the caller's values and come back holding the callee's.
        /// The flags use UnmanagedType.Bool, a 4-byte Win32 BOOL, unlike the one-byte I1 booleans
        /// of the drag interfaces, so an implementation must keep each convention where it is
        /// declared.
        /// </summary>
        void GetState_AddSupplierLinks([MarshalAs(UnmanagedType.Interface)] IDragDropSupplierSourceRelationships argSourceRelationships , [MarshalAs(UnmanagedType.Bool)] ref bool argEnabled , [MarshalAs(UnmanagedType.Bool)] ref bool argChecked , [MarshalAs(UnmanagedType.Bool)] ref bool argVisible , [MarshalAs(UnmanagedType.BStr)] ref string argCaption);

        void GetState_AddSupplierLinksAndParameters([MarshalAs(UnmanagedType.Interface)] IDragDropSupplierSourceRelationships argSourceRelationships , [MarshalAs(UnmanagedType.Bool)] ref bool argEnabled , [MarshalAs(UnmanagedType.Bool)] ref bool argChecked , [MarshalAs(UnmanagedType.Bool)] ref bool argVisible , [MarshalAs(UnmanagedType.BStr)] ref string argCaption);

        void GetState_ImportSupplierSourceRelationships([MarshalAs(UnmanagedType.Interface)] IDragDropSupplierSourceRelationships argSourceRelationships , [MarshalAs(UnmanagedType.Bool)] ref bool argEnabled , [MarshalAs(UnmanagedType.Bool)] ref bool argChecked , [MarshalAs(UnmanagedType.Bool)] ref bool argVisible , [MarshalAs(UnmanagedType.BStr)] ref string argCaption);

        void GetState_AddSupplierParameters([MarshalAs(UnmanagedType.Interface)] IDragDropParameters argSupplierParameters , [MarshalAs(UnmanagedType.Bool)] ref bool argEnabled , [MarshalAs(UnmanagedType.Bool)] ref bool argChecked , [MarshalAs(UnmanagedType.Bool)] ref bool argVisible , [MarshalAs(UnmanagedType.BStr)] ref string argCaption);

        void GetState_AddSupplierDataSheetLinks([MarshalAs(UnmanagedType.Interface)] IDragDropDataSheets argSupplierDataSheets , [MarshalAs(UnmanagedType.Bool)] ref bool argEnabled , [MarshalAs(UnmanagedType.Bool)] ref bool argChecked , [MarshalAs(UnmanagedType.Bool)] ref bool argVisible , [MarshalAs(UnmanagedType.BStr)] ref string argCaption);

        /// <summary>
        /// Action counterpart of GetState_AddSupplierLinks. The GetState_ methods return void, so
        /// all of their output comes through the ref arguments.
        /// </summary>
        void AddSupplierLinks([MarshalAs(UnmanagedType.Interface)] IDragDropSupplierSourceRelationships argSourceRelationships);

        void AddSupplierLinksAndParameters([MarshalAs(UnmanagedType.Interface)] IDragDropSupplierSourceRelationships argSourceRelationships);

        void ImportSupplierSourceRelationships([MarshalAs(UnmanagedType.Interface)] IDragDropSupplierSourceRelationships argSourceRelationships);

        void AddSupplierParameters([MarshalAs(UnmanagedType.Interface)] IDragDropParameters argSupplierParameters);

        void AddSupplierDataSheetLinks([MarshalAs(UnmanagedType.Interface)] IDragDropDataSheets argSupplierDataSheets);
    }
}
