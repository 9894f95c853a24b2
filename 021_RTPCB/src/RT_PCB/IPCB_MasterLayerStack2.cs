/*
 * Extends the master layer stack interface under a second interface ID. It adds
 * layer-stack-manager parameter export, import and merge, impedance profiles, id-based creation of
 * substacks and layers, custom data, mechanical layer access and layer distance measurement. .NET
 * interop does not lay out a base interface's slots for an IUnknown interface, so every inherited
 * member is declared again here in the same order. The new members follow them and take the next
 * vtable slots. Casting an existing master-stack reference to this type makes the runtime
 * QueryInterface for this Guid.
 */
namespace RT_PCB
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;
    /// <summary>
    /// Casting a runtime-callable wrapper to this interface throws InvalidCastException if the COM
    /// object does not answer QueryInterface for this Guid.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("536F00B0-2BF6-4A88-B298-9C3BA4099CEE")]
    public interface IPCB_MasterLayerStack2 : IPCB_MasterLayerStack, IPCB_LayerStackBase
    {
        /// <summary>
        /// These redeclarations hide the inherited members of the same signature. They must mirror
        /// the base list exactly, because a missing or moved entry shifts every later slot and
        /// sends calls to the wrong method.
        /// </summary>
        IntPtr I_ObjectAddress();
        string GetState_Name();
        void SetState_Name(string argName);
        void SetState_IsFlex([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsFlex();
        string Id();
        int StateID();
        int Count();
        int Count(TLayerClassID argT);
        int Count(TLayerClassID argT, [MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argStart, [MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argStop);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerObjectIterator Iterator();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerObjectIterator Iterator(TLayerClassID argT);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerObjectIterator Iterator(TLayerClassID argT, [MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argStart, [MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argStop);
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
        void DisableLayer([MarshalAs(UnmanagedType.Interface)] IPCB_LayerStack argSubstack, [MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argLayer);
        void EnableLayer([MarshalAs(UnmanagedType.Interface)] IPCB_LayerStack argSubstack, [MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argLayer);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerStack CreateSubstack();
        [return: MarshalAs(UnmanagedType.I1)]
        bool RemoveSubstack([MarshalAs(UnmanagedType.Interface)] IPCB_LayerStack argSubstack);
        void Import_FromParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerStack GetSubstack(string argSubstackID);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerStack GetSubstack([MarshalAs(UnmanagedType.Interface)] IPCB_LayerSet argSet, TLayerClassID argT);
        int SubstackCount();
        /// <summary>
        /// This is the first slot that is new to this interface. Any further member must be
        /// appended after MeasureLayerDistance, never inserted between existing members.
        /// </summary>
        void Export_ToLayerStackManagerParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
        void Import_FromLayerStackManagerParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
        /// <summary>
        /// Unlike the Import call above, Merge takes a second writable wide-string buffer,
        /// argctions. Both buffers need enough Capacity for anything the callee writes.
        /// </summary>
        void Merge_FromLayerStackManagerParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argctions);
        /// <summary>
        /// Profiles can be reached two ways: by an int index, checked against this count, or by the
        /// string id passed to GetImpedanceProfileById.
        /// </summary>
        int GetImpedanceProfileCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_ImpedanceProfile GetImpedanceProfileByIndex(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_ImpedanceProfile GetImpedanceProfileById(string argId);
        /// <summary>
        /// CreateImpedanceProfile takes no id, while the next method lets the caller supply one.
        /// The same pairing exists for substacks (CreateSubstack and CreateSubstackWithId) and for
        /// layers (CreateLayer and CreateLayerWithId).
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_ImpedanceProfile CreateImpedanceProfile();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_ImpedanceProfile CreateImpedanceProfileWithId(string argId);
        [return: MarshalAs(UnmanagedType.I1)]
        bool RemoveImpedanceProfile([MarshalAs(UnmanagedType.Interface)] IPCB_ImpedanceProfile argImpedanceProfile);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerStack CreateSubstackWithId(string argId);
        void ClearAllPhysicalLayers();
        string GetState_CustomData();
        void SetState_CustomData(string argValue);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerObject CreateLayerWithId(Basic.TV7_Layer argLayer, [In] string argLayerID);
        /// <summary>
        /// Changes the id of a substack that already exists. Lookups through GetSubstack(string)
        /// therefore depend on the id as it stands after this call.
        /// </summary>
        void ChangeSubStackId([MarshalAs(UnmanagedType.Interface)] IPCB_LayerStack argSubstack, string argNewID);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_MechanicalLayer AddMechanicalLayer();
        /// <summary>
        /// Looks up a mechanical layer by its int position within the mechanical family, rather
        /// than by its layer object or id.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_MechanicalLayer GetMechanicalLayer(int argIndexInMechanicalFamily);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_MechanicalLayer FindLayerByKind(TMechanicalLayerKind argLayerKind);
        /// <summary>
        /// The creation result comes back as a one-byte bool, per the I1 return attribute.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool CreateLayerPairByKind(TMechanicalLayerPairKind argKind);
        /// <summary>
        /// Both layers are marked [In], and the distance between them is returned as an int.
        /// </summary>
        int MeasureLayerDistance([In, MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argStartLayer, [In, MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argEndLayer);
    }
}
