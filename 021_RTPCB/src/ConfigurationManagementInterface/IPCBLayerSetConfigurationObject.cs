/*
 * Reserves the COM vtable layout of a PCB layer set configuration object. Thirty parameterless
 * DoNotUse placeholders stand in the slots in declaration order, so managed code can hold and pass
 * the interface but has no typed call into it.
 */
using System.Runtime.InteropServices;

namespace ConfigurationManagementInterface
{
    [Guid("62D3E535-1EA4-4962-ACD6-F483EC7EEFB2")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPCBLayerSetConfigurationObject
    {
        /// <summary>
        /// Get and Set pairs do not follow one order: ToggleLayers puts Get first, VisibleLayers
        /// puts Set first. Any change must copy the native order entry for entry rather than follow
        /// the naming pattern, or every later slot shifts.
        /// </summary>
        void DoNotUse_GetState_ToggleLayers_0();
        void DoNotUse_SetState_ToggleLayers_1();
        void DoNotUse_SetState_VisibleLayers_2();
        void DoNotUse_GetState_VisibleLayers_3();
        void DoNotUse_SetState_ActiveLayers_4();
        void DoNotUse_GetState_ActiveLayers_5();
        void DoNotUse_SetState_ForbiddenLayers_6();
        void DoNotUse_GetState_ForbiddenLayers_7();
        void DoNotUse_GetState_ComponentBodyRefPointColor_8();
        void DoNotUse_SetState_ComponentBodyRefPointColor_9();
        void DoNotUse_GetState_ComponentBodySnapPointColor_10();
        void DoNotUse_SetState_ComponentBodySnapPointColor_11();
        void DoNotUse_GetState_ShowComponentSnapReference_12();
        void DoNotUse_SetState_ShowComponentSnapReference_13();
        void DoNotUse_GetState_ShowComponentSnapCustom_14();
        void DoNotUse_SetState_ShowComponentSnapCustom_15();
        /// <summary>
        /// Suffixes run unbroken from 0 to 29, so here the number equals the position among this
        /// interface's own methods. For example, Include is the seventeenth entry, index 16.
        /// </summary>
        void DoNotUse_Include_16();
        void DoNotUse_Exclude_17();
        void DoNotUse_Contains_18();
        void DoNotUse_Export_ToParamsMatrix_19();
        void DoNotUse_Import_FromParamsMatrix_20();
        void DoNotUse_Export_ToParameters_21();
        void DoNotUse_Import_FromParameters_22();
        void DoNotUse_RegisterListener_23();
        void DoNotUse_UnregisterListener_24();
        void DoNotUse_BeginUpdate_25();
        void DoNotUse_EndUpdate_26();
        void DoNotUse_GetMaximumUsedMechanicalLayer_27();
        void DoNotUse_ResetBoard_28();
        void DoNotUse_GetLayerIterator_29();
    }
}
