/*
 * Handles drags of objects not covered by the other targets by forwarding them to the data model
 * helper: each move goes to HandleMoveOtherObjects and the drop to HandleDropOtherObjects. No
 * symbol is built, so loaded is always reported true, drawn always false, no bounding rectangle is
 * given and the setters do nothing.
 */
using DataModel = Melnotro.Sch.DataModel;

namespace Melnotro.Sch.Core.Interactive
{
	public class DragDropOtherObjects : DragDropTargetBase
	{
		#region Constructors
		public DragDropOtherObjects(SCHInterfaces.ISchDocument schDocument, SCHInterfaces.ISCHPainter painter)
			: base(schDocument, painter)
		{ }
		#endregion

		#region DragDropTargetBase
		protected override bool GetBoundingRectangle(RT_DragDrop.IDragDropObject dragDropObject, out Basic.TCoordRect br)
		{
			br = new Basic.TCoordRect();
			return false;
		}

		protected override bool GetSymbolLoaded(RT_DragDrop.IDragDropObject dragDropObject) => true;

		protected override void SetSymbolLoaded(RT_DragDrop.IDragDropObject dragDropObject, bool loaded) { }

		protected override bool GetSymbolDrawn(RT_DragDrop.IDragDropObject dragDropObject) => false;

		protected override void SetSymbolDrawn(RT_DragDrop.IDragDropObject dragDropObject, bool drawn) { }

		protected override bool HandleEnter(RT_DragDrop.IDragDropObject dragDropObject, RT_ClientServerInterface.IServerDocumentView serverDocumentView)
		{
			PreProcess();
			return true;
		}

		protected override void HandleLeave(RT_DragDrop.IDragDropObject dragDropObject)
		{
			PostProcess();
		}

		protected override void HandleDrop(RT_DragDrop.IDragDropObject dragDropObject)
		{
			DataModel.SchDataModel.Instance.Helper.HandleDropOtherObjects(SchDocument, dragDropObject);
			PostProcess();
		}

		/// <summary>
		/// Overridden as empty, so none of the base class's handler setup runs for this target.
		/// </summary>
		protected override void InitDragDropHandlers()
		{
		}

		/// <summary>
		/// Replaces base drag-over handling entirely; once the state is valid, each move goes
		/// straight to the helper.
		/// </summary>
		public override void HandleDragOver(RT_DragDrop.IDragDropObject argDragDropInfo)
		{
			if (InvalidState())
				return;
			DataModel.SchDataModel.Instance.Helper.HandleMoveOtherObjects(SchDocument, argDragDropInfo);
		}
		#endregion
	}
}
