/*
 * Declares a COM interface, called through IUnknown, for reading and changing a polygon's thermal
 * relief data one V7 layer at a time. It also reports a manual-relief count, removes a layer's
 * relief, resets all reliefs to the rule and edits a layer's data.
 */
using System.Runtime.InteropServices;
using Basic;

namespace RT_PCB
{
    /// <summary>
    /// The Guid must match the native interface identifier. The TV7_Layer argument selects which
    /// layer each call reads or writes. EditThermalReliefData takes its data by ref, so the native
    /// side can change the caller's struct, and it returns a one-byte bool.
    /// </summary>
    [Guid("33B7C5A1-B5E8-4046-B5A1-E72152A791E2")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_PolygonThermalRelief
    {
        // Read property ThermalReliefDataType
        TPadViaThermalReliefDataType GetProperty_ThermalReliefDataType([In] TV7_Layer argDataForLayer);

        // Set property ThermalReliefDataType
        void SetProperty_ThermalReliefDataType([In] TV7_Layer argDataForLayer, [In] TPadViaThermalReliefDataType argValue);

        // Read property ThermalReliefData
        TPadViaThermalReliefData GetProperty_ThermalReliefData([In] TV7_Layer argDataForLayer);

        // Set property ThermalReliefData
        void SetProperty_ThermalReliefData([In] TV7_Layer argDataForLayer, [In] TPadViaThermalReliefData argReliefData);

        // Read property ManualThermalReliefsCount
        int GetProperty_ManualThermalReliefsCount();

        // Procedure RemoveThermalRelief()
        void RemoveThermalRelief([In] TV7_Layer argDataForLayer);

        // Procedure SetAllThermalReliefsToRule()
        void SetAllThermalReliefsToRule();

        // Function EditThermalReliefData [R:Boolean]
        [return: MarshalAs(UnmanagedType.I1)]
        bool EditThermalReliefData([In] TV7_Layer argDataForLayer, ref TPadViaThermalReliefData argData);
    }
}
