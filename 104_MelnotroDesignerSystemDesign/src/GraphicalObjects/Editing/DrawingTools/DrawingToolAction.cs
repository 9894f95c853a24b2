/*
 * Records one pending drawing-tool change: the item, whether it was added, removed or edited, and
 * the host it was attached to.
 */
#region

using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;

#endregion

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.DrawingTools
{
	public class DrawingToolAction
	{
		public DrawingToolAction(DrawingDocumentItem item, DrawingToolActionType actionType)
		{
			Item = item;
			ActionType = actionType;
		}

		public DrawingToolAction(DrawingDocumentItem item, DrawingToolActionType actionType, DrawingDocumentItem parent)
		{
			Item = item;
			ActionType = actionType;
			Parent = parent;
		}

		public DrawingDocumentItem Item { get; }

		public DrawingToolActionType ActionType { get; }

		/// <summary>
		/// Null when the two-argument constructor is used.
		/// </summary>
		public DrawingDocumentItem Parent { get; }
	}
}
