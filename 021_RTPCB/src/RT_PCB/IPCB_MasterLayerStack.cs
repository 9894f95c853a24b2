/*
 * Declares the COM interface through which managed code drives a master layer stack. It covers the
 * stack's name, its flex flag and its style. It counts and walks layer objects by class,
 * optionally between a start and a stop layer, and reads their z-positions. It also inserts,
 * removes, enables and disables layers, manages substacks, and imports or exports the stack as
 * parameter text. Every call goes straight into the COM object, so the Guid, the method order and
 * the MarshalAs attributes must all match what that object implements.
 */
namespace RT_PCB
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;
    /// <summary>
    /// The Guid is the interface ID used when QueryInterface is asked for this interface. With
    /// InterfaceIsIUnknown, calls are bound by vtable slot in declaration order, not by name, so
    /// members cannot be reordered, removed or inserted in the middle.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("32700BA6-A06C-4F8D-AED0-79ECFE66C1CF")]
    public interface IPCB_MasterLayerStack : IPCB_LayerStackBase
    {
        /// <summary>
        /// Comes back as a bare IntPtr with no marshalling, so the caller receives an address
        /// rather than a reference-counted interface.
        /// </summary>
        IntPtr I_ObjectAddress();
        string GetState_Name();
        void SetState_Name(string argName);
        /// <summary>
        /// UnmanagedType.I1 passes the flag as a single byte. The default bool marshalling is a
        /// four-byte BOOL, so dropping the attribute would change what the callee reads.
        /// </summary>
        void SetState_IsFlex([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsFlex();
        string Id();
        int StateID();
        int Count();
        /// <summary>
        /// Each overload of Count, Iterator and LayerNumberInStack occupies its own vtable slot in
        /// the order written. Overloads therefore follow the same ordering rule as distinctly named
        /// methods.
        /// </summary>
        int Count(TLayerClassID argT);
        /// <summary>
        /// argStart and argStop bound the count by layer objects instead of indexes, and argT
        /// restricts it to one layer class.
        /// </summary>
        int Count(TLayerClassID argT, [MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argStart, [MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argStop);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerObjectIterator Iterator();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerObjectIterator Iterator(TLayerClassID argT);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerObjectIterator Iterator(TLayerClassID argT, [MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argStart, [MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argStop);
        /// <summary>
        /// First, Last, Next and Previous walk the layers of class argT one step at a time. Next
        /// and Previous move relative to the layer passed as argRefLayer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerObject First(TLayerClassID argT);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerObject Last(TLayerClassID argT);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerObject Next(TLayerClassID argT, [MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argRefLayer);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerObject Previous(TLayerClassID argT, [MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argRefLayer);
        int Get_ZTop([MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argLayer);
        int Get_ZBottom([MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argLayer);
        int LayerNumberInStack([In] Basic.TV7_Layer argLayer);
        int LayerNumberInStack([In, MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argLayerObject);
        string GetDisplayName(TLayerNameDisplayMode argDisplayMode);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerStack GetState_Substacks(int argIndex);
        TLayerStackStyle GetState_LayerStackStyle();
        void SetState_LayerStackStyle(TLayerStackStyle argStackStyle);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board Board();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerObject CreateLayer(Basic.TV7_Layer argLayer);
        [return: MarshalAs(UnmanagedType.I1)]
        bool RemoveLayer([MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argLayer);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerObject InsertOnTop([MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argLayer);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerObject InsertOnBottom([MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argLayer);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerObject InsertBelow([MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argRefLayer, [MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argLayer);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerObject InsertAbove([MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argRefLayer, [MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argLayer);
        /// <summary>
        /// Takes both a substack and a layer, so enabling and disabling are applied per substack
        /// rather than to the whole master stack.
        /// </summary>
        void DisableLayer([MarshalAs(UnmanagedType.Interface)] IPCB_LayerStack argSubstack, [MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argLayer);
        void EnableLayer([MarshalAs(UnmanagedType.Interface)] IPCB_LayerStack argSubstack, [MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argLayer);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerStack CreateSubstack();
        [return: MarshalAs(UnmanagedType.I1)]
        bool RemoveSubstack([MarshalAs(UnmanagedType.Interface)] IPCB_LayerStack argSubstack);
        /// <summary>
        /// The StringBuilder is passed as a writable UTF-16 buffer sized by its Capacity. When a
        /// callee such as Export_ToParameters writes into it, the caller must set a large enough
        /// Capacity before the call.
        /// </summary>
        void Import_FromParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerStack GetSubstack(string argSubstackID);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerStack GetSubstack([MarshalAs(UnmanagedType.Interface)] IPCB_LayerSet argSet, TLayerClassID argT);
        int SubstackCount();
    }
}
