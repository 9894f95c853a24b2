using PCB;
using Melnotro.LayerStackManager.Module.PcbIntegration.Providers.Models;
using System.Collections.Generic;

namespace Melnotro.LayerStackManager.Module.PcbIntegration.Providers
{
    /// <summary>
    /// The class <see cref="PcbLayerStackProviderManager"/> creates and stores instances of pcb layerstack providers.
    /// </summary>
    public class PcbLayerStackProviderManager
    {
        /// <summary>
        /// Key-value pair consisting of <see cref="RT_PCB.IPCB_Board"/> and <see cref="PcbLayerStackProvider"/>.
        /// </summary>
        private readonly Dictionary<RT_PCB.IPCB_Board, Rt_LayerStackManager.Interfaces.ILayerStackProvider> boardToLayerStackProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="PcbLayerStackProviderManager"/> class.
        /// </summary>
        public PcbLayerStackProviderManager()
        {
            // Keyed by board reference, so each board gets exactly one provider until it is
            // removed or the cache is cleared.
            boardToLayerStackProvider = new Dictionary<RT_PCB.IPCB_Board, Rt_LayerStackManager.Interfaces.ILayerStackProvider>();
        }

        /// <summary>
        /// Returns <see cref="PcbLayerStackProvider"/> for <see cref="RT_PCB.IPCB_Board"/> provided.
        /// </summary>
        /// <param name="board">Board interface pointer that represents selected board.</param>
        /// <returns>Layerstack provider that corresponds to <see cref="RT_PCB.IPCB_Board"/> passed.</returns>
        public Rt_LayerStackManager.Interfaces.ILayerStackProvider GetProvider(RT_PCB.IPCB_Board board)
        {
            // A cached provider is returned as is; it is never re-initialized, so later changes to
            // the board are not picked up until the entry is removed.
            if (boardToLayerStackProvider.ContainsKey(board))
            {
                return boardToLayerStackProvider[board];
            }
            // A board that is not an IPCB_Board4 is passed on as null by the "as" cast, and the
            // provider is still cached.
            var layerStackProvider = new PcbLayerStackProvider();
            layerStackProvider.Initialize(board as PCBInterfaces.IPCB_Board4);
            boardToLayerStackProvider.Add(board, layerStackProvider);
            return layerStackProvider;
        }

        /// <summary>
        /// Removes <see cref="PcbLayerStackProvider"/> that correspond to <see cref="RT_PCB.IPCB_Board"/> passed as an argument.
        /// </summary>
        /// <param name="board">Board interface pointer that represents selected board.</param>
        /// <returns>True, if operation went successfully, otherwise - false.</returns>
        public bool RemoveProvider(RT_PCB.IPCB_Board board)
        {
            // Removing an unknown board is not an error; false only reports that nothing was
            // cached.
            if (!boardToLayerStackProvider.ContainsKey(board))
            {
                return false;
            }
            boardToLayerStackProvider.Remove(board);
            return true;
        }

        /// <summary>
        /// Clears dictionary of <see cref="PcbLayerStackProvider"/>. 
        /// </summary>
        public void ClearProviders()
        {
            // Providers are only dropped from the cache here; nothing is disposed.
            boardToLayerStackProvider.Clear();
        }
    }
}
