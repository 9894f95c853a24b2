/*
 * Undoable scroll-wheel zoom between two views. Bursts of scroll steps fold into a single undo
 * entry when they arrive less than one second apart.
 */
using System;
using System.Threading.Tasks;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
	class CommandScrollZoom : ICommandUndoable
	{
		public CommandScrollZoom(RenderView oldView, RenderView newView, IViewManager viewManager, DateTime timeCreated)
		{
			m_oldView     = oldView;
			m_newView     = newView;
			m_viewManager = viewManager;
			m_timeCreated = timeCreated;
		}

		public string CommandText => ZoomIn ? "Zoom in" : "Zoom out";

		/// <summary>
		/// Computed from the views, so after merging the text shows the net direction of the whole
		/// burst.
		/// </summary>
		private bool ZoomIn => m_newView.Zoom > m_oldView.Zoom;

		public Task RedoAsync()
		{
			m_viewManager.UpdateView(m_newView);
			return Task.CompletedTask;
		}

		public Task UndoAsyc()
		{
			m_viewManager.UpdateView(m_oldView);
			return Task.CompletedTask;
		}

		public bool TryMerge(ICommandUndoable other)
		{
			if (! (other is CommandScrollZoom zoom))
			{
				return false;
			}

			// Duration makes the gap absolute. Because each merge moves m_timeCreated forward, the
			// window slides: steps at 0, 0.6 and 1.4 seconds all merge, since each gap is under 1
			// second.
			TimeSpan timeDifference = (zoom.m_timeCreated - m_timeCreated).Duration();
			if (timeDifference < ScrollCommandMergeThreshold)
			{
				// Keeps its own starting view but takes the newer end view, so one undo returns to
				// the view before the burst.
				m_newView     = zoom.m_newView;
				m_timeCreated = zoom.m_timeCreated;
				return true;
			}
			return false;
		}

		private readonly IViewManager    m_viewManager;
		private readonly RenderView m_oldView;
		private DateTime            m_timeCreated;
		private RenderView          m_newView;

		private static readonly TimeSpan ScrollCommandMergeThreshold = TimeSpan.FromSeconds(1.0);
	}
}
