/*
 * Undoable layer-selection change that replays one of two saved layer-name lists through the layer
 * selector. Redo applies the list passed as addedLayers, and undo applies the list passed as
 * removedLayers. Both calls pass true for both flags.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
	class CommandLayersChanged : ICommandUndoable
	{
		public CommandLayersChanged(ILayerSelector selector, IEnumerable<string> addedLayers, IEnumerable<string> removedLayers)
		{
			m_selector = selector;
			m_beforeLayers = addedLayers;
			m_afterLayers  = removedLayers;
		}

		public string CommandText => "Layers Changed";

		public Task UndoAsyc()
		{
			m_selector.SelectMultipleLayers(m_afterLayers, true, true);
			return Task.CompletedTask;
		}

		public Task RedoAsync()
		{
			m_selector.SelectMultipleLayers(m_beforeLayers, true, true);
			return Task.CompletedTask;
		}

		public bool TryMerge(ICommandUndoable other)
		{
			return false;
		}

		private readonly ILayerSelector          m_selector;
		private readonly IEnumerable<string> m_beforeLayers;
		private readonly IEnumerable<string> m_afterLayers;
	}
}
