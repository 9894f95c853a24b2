/*
 * Undoable selection change that restores view, layer selection, item selection and opacities
 * together from a SelectionChangedInfo snapshot. Redo applies the new view, enables the added
 * layers, selects the chosen items and sets the new opacities. Undo restores the old view through
 * the base class, then reverses the layers, the selection and the opacities.
 */
using System.Threading.Tasks;
using MELMELIA.LayoutViewer.Shapes;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
	class CommandSelectionChanged : CommandViewChanged
	{
		public CommandSelectionChanged(SelectionChangedInfo info, ISelectionManager selectionManager, IViewManager viewManager, ILayerSelector layerSelector, IOpacityManager opacityManager)
			: base(info.OldView, viewManager)
		{
			m_info             = info;
			m_selectionManager = selectionManager;
			m_layerSelector    = layerSelector;
			m_opacityManager   = opacityManager;
		}

		public override string CommandText => "Selection changed";

		public override async Task UndoAsyc()
		{
			// The old view comes back first, then the layer, selection and opacity state is rolled
			// back.
			await base.UndoAsyc();

			// Passing false turns the layers added by this change back off.
			m_layerSelector.SelectMultipleLayers(m_info.AddedLayers, false, false);
			// The two item sets swap roles, so items it selected are unselected and the others are
			// reselected.
			m_selectionManager.SetSelected(m_info.UnselectedItems, m_info.SelectedItems);

			m_opacityManager.NetOpacity       = m_info.OriginalNetOpacity;
			m_opacityManager.ComponentOpacity = m_info.OriginalComponentOpacity;
		}

		public override async Task RedoAsync()
		{
			// The new view is applied from the snapshot, not through the base class.
			m_viewManager.UpdateView(m_info.NewView);
			m_layerSelector.SelectMultipleLayers(m_info.AddedLayers, true, false);
			m_selectionManager.SetSelected(m_info.SelectedItems, m_info.UnselectedItems);

			m_opacityManager.NetOpacity       = m_info.NetOpacity;
			m_opacityManager.ComponentOpacity = m_info.ComponentOpacity;
			await Task.CompletedTask;
		}

		private readonly ISelectionManager     m_selectionManager;
		private readonly ILayerSelector        m_layerSelector;
		private readonly SelectionChangedInfo  m_info;
		private readonly IOpacityManager       m_opacityManager;
	}
}
