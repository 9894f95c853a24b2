/*
 * Declares helper operations over an RT_PCB board. It covers class names for nets and primitives,
 * pad and via templates, the net list, drill pairs, and layer lists by kind or display order, plus
 * two dialogs. Most methods take the board explicitly, so an implementation works on whichever
 * board the caller passes.
 */
using System;
using System.Collections.Generic;
using Basic;
using PCBInterfaces;
using RT_PCB;

namespace Melnotro.Edp.Interfaces.DataHelpers
{
    public interface IPcbHelperService
    {
        string GetClassNamesForNet(RT_PCB.IPCB_Net net, RT_PCB.IPCB_Board board);
        /// <summary>
        /// Optional defaults such as addSuperClasses = false are compiled into each call site.
        /// Changing a default here only reaches callers once they are rebuilt.
        /// </summary>
        string GetClassNamesForPrimitive(RT_PCB.IPCB_Primitive primitive, RT_PCB.TClassMemberKind memberKind, RT_PCB.IPCB_Board board, bool addSuperClasses = false);
        IPCB_PadViaTemplate GetPadViaTemplateById(string id, IPCB_Board board);
        IPCB_PadViaTemplate GetPadViaTemplateForPrimitive(IPCB_Primitive primitive, IPCB_Board board);
        IEnumerable<IPCB_Net> GetNetList(IPCB_Board board);

        void RunDrillPairsDialog(IPCB_Board board);
        IEnumerable<IPCB_DrillLayerPair> GetDrillPairs(IPCB_Board board);

        void IterateSignalLayersIncludeHidden(IPCB_Board board, Action<IPCB_LayerObject> action);

        IEnumerable<IPCB_LayerObject> GetElectricalLayers(IPCB_Board board);
        IEnumerable<IPCB_LayerObject> GetSignalLayers(IPCB_Board board);
        IEnumerable<IPCB_LayerObject> GetInternalPlaneLayers(IPCB_Board board);
        IEnumerable<IPCB_LayerObject> GetMechanicalLayers(IPCB_Board board);
        IEnumerable<IPCB_LayerObject> GetMiscLayers(IPCB_Board board, bool includeKeepout = false);
        IEnumerable<IPCB_LayerObject> GetFreeMechanicalLayers(IPCB_Board board);
        IEnumerable<IPCB_LayerObject> GetLayersInDisplayOrder(IPCB_Board board, bool includeKeepout = false);
        IEnumerable<IPCB_LayerObject> ApplyValidLayerSet(IEnumerable<IPCB_LayerObject> layers, IPCB_LayerRestriction layerRestriction);
        IEnumerable<IPCB_LayerObject> AddLayerIfNotInSet(IEnumerable<IPCB_LayerObject> layers, TV7_Layer? layer, IPCB_Board board);
        IPCB_LayerObject GetKeepoutLayer(IPCB_Board board);

        void OpenLayerStackManagerDialog(string parameters = null);

    }
}
