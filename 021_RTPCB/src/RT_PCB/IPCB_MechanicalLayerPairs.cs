/*
 * Declares the COM contract for a collection of mechanical layer pairs addressed by an int index.
 * Callers can clear and count the collection, add pairs directly or through a layer stack, remove
 * or test pairs, flip a layer across its pair, tag pairs with a kind, and move the set in and out
 * of a parameter string buffer.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [ComVisible(true)]
    [Guid("33B82476-70FE-4604-A473-AAC8D20B65E0")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_MechanicalLayerPairs
    {
        TMechanicalLayerPair GetState_LayerPair(int argI);
        void Clear();
        int Count();
        int AddPair(Basic.TV7_Layer argLayer1, Basic.TV7_Layer argLayer2);
        int AddPairToStack([MarshalAs(UnmanagedType.Interface)] IPCB_LayerStack argLayerStack, Basic.TV7_Layer argLayer1, Basic.TV7_Layer argLayer2);
        [return: MarshalAs(UnmanagedType.I1)]
        bool RemovePair(Basic.TV7_Layer argLayer1, Basic.TV7_Layer argLayer2);
        [return: MarshalAs(UnmanagedType.I1)]
        bool PairDefined(Basic.TV7_Layer argLayer1, Basic.TV7_Layer argLayer2);
        [return: MarshalAs(UnmanagedType.I1)]
        bool LayerUsed(Basic.TV7_Layer argLayer);
        /// <summary>
        /// Both flip methods take the layer by reference, so the callee can overwrite the caller's
        /// variable. Each also returns a one-byte bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool FlipLayer(ref TV6_Layer argL);
        [return: MarshalAs(UnmanagedType.I1)]
        bool FlipLayerV7(ref Basic.TV7_Layer argL);
        /// <summary>
        /// Import reads from, and Export writes into, a wide-character StringBuilder buffer. The
        /// builder's capacity limits how much Export can write.
        /// </summary>
        void Import_FromParameters([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);
        void SetState_LayerPairKind(int argI, TMechanicalLayerPairKind argKind);
        TMechanicalLayerPairKind GetState_LayerPairKind(int argI);
        int CreatePairByKind(TMechanicalLayerPairKind argKind);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LayerPairLayerStackID(int argI);
    }
}
