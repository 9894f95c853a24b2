/*
 * Declares the COM contract for reading and writing a router options object through COM. Each
 * setting has a GetState/SetState pair, and the whole set can be imported from or exported to
 * parameter text buffers in three variants. Calls are dispatched through the object's vtable, so
 * the interface is bound by its Guid and by the declaration order of its methods. Because it
 * derives from IUnknown directly, no IDispatch late binding is available.
 */
namespace RT_PCB {
    using System;
    using System.Runtime.InteropServices;
    using System.Text;
    
    
    /// <summary>
    /// This is the IID that QueryInterface uses to find this interface. It must match the one the
    /// implementing object exposes, or casting a COM object to this type fails.
    /// </summary>
    [Guid("7C37270B-3551-40CF-A0F1-D6EE7F2E7331")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_SpecctraRouterOptions : IPCB_AbstractOptions {
        /// <summary>
        /// Methods occupy vtable slots in declaration order. Inserting, removing or reordering any
        /// declaration shifts every later slot, so calls then land on the wrong method of the
        /// implementing object.
        /// </summary>
        TOptionsObjectId GetState_ObjectID();
        void SetState_ObjectID(TOptionsObjectId argOId);
        /// <summary>
        /// The display unit travels alongside the parameter text, so the receiving side has a unit
        /// to apply when it reads the values.
        /// </summary>
        void Import_FromParameters(TUnit argDisplayUnit, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
        /// <summary>
        /// A StringBuilder marshaled as LPWStr is passed as a writable UTF-16 buffer, and its
        /// contents are copied back after the call. Its Capacity bounds how much the callee may
        /// write, so give it enough capacity before exporting.
        /// </summary>
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
        /// <summary>
        /// Version4 and Version3 repeat the unversioned pair's signatures in their own slots, so
        /// the compiler cannot catch a call to the wrong variant.
        /// </summary>
        void Import_FromParameters_Version4(TUnit argDisplayUnit, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
        void Export_ToParameters_Version4([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
        void Import_FromParameters_Version3(TUnit argDisplayUnit, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
        void Export_ToParameters_Version3([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
        /// <summary>
        /// The marshaler treats this return as a plain pointer-sized value, so no COM reference
        /// count is taken for it.
        /// </summary>
        IntPtr I_ObjectAddress();
        /// <summary>
        /// Setback and DoSetback are keyed by argI, and their setters take the same index. The
        /// valid index range is not stated in this declaration.
        /// </summary>
        int GetState_Setback(int argI);
        /// <summary>
        /// I1 marshals the bool as one byte instead of the default four-byte Win32 BOOL. The
        /// implementing side must use a one-byte type too, or the two sides disagree on the value's
        /// size.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DoSetback(int argI);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DoBus();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_BusDiagonal();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DoQuit();
        float GetState_WireGrid();
        float GetState_ViaGrid();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DoSeedVias();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_NoConflicts();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_AdvancedDo();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ReorderNets();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ProtectPreRoutes();
        int GetState_SeedViaLimit();
        int GetState_RoutePasses();
        int GetState_CleanPasses();
        int GetState_FilterPasses();
        /// <summary>
        /// Per-layer cost settings take a TV6_Layer key and sit beside the single-valued costs.
        /// Each cost has a float tax counterpart with its own getter and setter further down.
        /// </summary>
        TCCTCost GetState_LayerCost(TV6_Layer argL);
        TCCTCost GetState_LayerWWCost(TV6_Layer argL);
        TCCTCost GetState_WwCost();
        TCCTCost GetState_CrossCost();
        TCCTCost GetState_ViaCost();
        TCCTCost GetState_OffGridCost();
        TCCTCost GetState_OffCenterCost();
        TCCTCost GetState_SideExitCost();
        TCCTCost GetState_SqueezeCost();
        /// <summary>
        /// Taxes are floats, while costs use the TCCTCost type, so the two cannot be passed for
        /// each other.
        /// </summary>
        float GetState_LayerTax(TV6_Layer argL);
        float GetState_LayerWWTax(TV6_Layer argL);
        float GetState_WwTax();
        float GetState_CrossTax();
        float GetState_ViaTax();
        float GetState_OffGridTax();
        float GetState_OffCenterTax();
        float GetState_SideExitTax();
        float GetState_SqueezeTax();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DoCritic();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DoMiter();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DoRecorner();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DoFanout();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_FoPower();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_FoSignal();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_FoIn();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_FoOut();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_FoVias();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_FoPads();
        int GetState_FoPasses();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ForceVias();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DoSpread();
        TCCTSort GetState_SortKind();
        TCCTSortDir GetState_SortDir();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Adv10();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Dfm10();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Hyb10();
        /// <summary>
        /// SpVersion is a plain int, and nothing in this declaration ties it to the Version3 or
        /// Version4 import and export methods.
        /// </summary>
        int GetState_SpVersion();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_MinimizePads();
        /// <summary>
        /// Setters follow the same order of settings as the getters but occupy their own slots
        /// after all of them. A new setting therefore needs both a getter and a setter, each placed
        /// at the slot the implementing side expects.
        /// </summary>
        void SetState_Setback(int argI, int argValue);
        /// <summary>
        /// This takes the same index argI as GetState_DoSetback, and its bool argument is marshaled
        /// as one byte, like the getters' results.
        /// </summary>
        void SetState_DoSetback(int argI, [MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_DoBus([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_BusDiagonal([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_DoQuit([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_WireGrid(float argValue);
        void SetState_ViaGrid(float argValue);
        void SetState_DoSeedVias([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_NoConflicts([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_AdvancedDo([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_ReorderNets([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_ProtectPreRoutes([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_SeedViaLimit(int argValue);
        void SetState_RoutePasses(int argValue);
        void SetState_CleanPasses(int argValue);
        void SetState_FilterPasses(int argValue);
        /// <summary>
        /// Layer setters take the layer first and the value second, matching the key the
        /// corresponding getters take.
        /// </summary>
        void SetState_LayerCost(TV6_Layer argL, TCCTCost argValue);
        void SetState_LayerWWCost(TV6_Layer argL, TCCTCost argValue);
        void SetState_WwCost(TCCTCost argValue);
        void SetState_CrossCost(TCCTCost argValue);
        void SetState_ViaCost(TCCTCost argValue);
        void SetState_OffGridCost(TCCTCost argValue);
        void SetState_OffCenterCost(TCCTCost argValue);
        void SetState_SideExitCost(TCCTCost argValue);
        void SetState_SqueezeCost(TCCTCost argValue);
        void SetState_LayerTax(TV6_Layer argL, float argValue);
        void SetState_LayerWWTax(TV6_Layer argL, float argValue);
        void SetState_WwTax(float argValue);
        void SetState_CrossTax(float argValue);
        void SetState_ViaTax(float argValue);
        void SetState_OffGridTax(float argValue);
        void SetState_OffCenterTax(float argValue);
        void SetState_SideExitTax(float argValue);
        void SetState_SqueezeTax(float argValue);
        void SetState_DoCritic([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_DoMiter([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_DoRecorner([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_DoFanout([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_FoPower([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_FoSignal([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_FoIn([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_FoOut([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_FoVias([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_FoPads([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_FoPasses(int argValue);
        void SetState_ForceVias([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_DoSpread([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_SortKind(TCCTSort argValue);
        void SetState_SortDir(TCCTSortDir argValue);
        void SetState_Adv10([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_Dfm10([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_Hyb10([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_SpVersion(int argValue);
        void SetState_MinimizePads([MarshalAs(UnmanagedType.I1)] bool argValue);
    }
}
