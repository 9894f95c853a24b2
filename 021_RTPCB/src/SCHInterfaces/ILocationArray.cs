/*
 * Declares a COM-exposed, index-addressed list of TLocation values with count, get, set, insert
 * and remove, bulk copy to another array or from ISchDataVertices, in-place reversal, and
 * order-aware comparison.
 */
namespace SCHInterfaces {
    using System;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Represents the _ILocationArray Interface
    /// </summary>
    [ComVisible(true)]
    [Guid("CD689C50-0EFB-400A-A246-411B03A3CC59")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILocationArray {
        
        int GetLocationCount();
        
        rt_basic.TLocation GetLocation(int argIndex);
        
        void AddLocation([In()] rt_basic.TLocation argLocation);
        
        void InsertLocation(int argIndex, rt_basic.TLocation argLocation);
        
        void SetLocation(int argIndex, [In()] rt_basic.TLocation argValue);
        
        void RemoveLocation(int argIndex);
        
        /// <summary>
        /// Sets the count directly instead of adding or removing one entry at a time.
        /// </summary>
        void SetLocationCount(int argValue);
        
        void CopyTo([In()] [MarshalAs(UnmanagedType.Interface)] SCHInterfaces.ILocationArray argP);
        
        void AssignLocations([In()] [MarshalAs(UnmanagedType.Interface)] RT_SchDataModel.ISchDataVertices argLocations);
        
        void ReverseLocationArrray();
        
        /// <summary>
        /// SameAs and ReverseSameAs each return a one-byte boolean (I1), so the native
        /// implementation must return a single byte, not a four-byte BOOL.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool SameAs([MarshalAs(UnmanagedType.Interface)] SCHInterfaces.ILocationArray argP);
        
        [return: MarshalAs(UnmanagedType.I1)]
        bool ReverseSameAs([MarshalAs(UnmanagedType.Interface)] SCHInterfaces.ILocationArray argP);
        
        /// <summary>
        /// SynchronizeLocationCountFromInner and SynchronizeLocationCountToInner move the count in
        /// opposite directions.
        /// </summary>
        void SynchronizeLocationCountFromInner();
        
        void SynchronizeLocationCountToInner();
    }
}
