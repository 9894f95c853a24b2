/*
 * Handles a device sheet dragged over a schematic document. Enter builds a sheet symbol from the
 * drag object's parameter string, starts placement and rebuilds the document-wide hot spots; leave
 * erases and destroys the symbol; drop registers it in the document. The loaded and drawn flags
 * live on the drag object, while the symbol sits in one field shared by enter, leave, drop and the
 * bounding-rectangle query, so those calls rely on enter having set it.
 */
using RT_DragDrop;
using SCHInterfaces;

namespace Melnotro.Sch.Core.Interactive
{
	public class DragDropDeviceSheet : DragDropTargetBase
	{
		/// <summary>
		/// Set in HandleEnter, then cleared to null once leave destroys it or drop hands it to the
		/// document.
		/// </summary>
		private ISchSheetSymbol deviceSheet;

		#region Constructors
		public DragDropDeviceSheet(ISchDocument schDocument, ISCHPainter painter)
			: base(schDocument, painter)
		{ }
		#endregion

		#region DragDropTargetBase
		/// <summary>
		/// Gives the held symbol's full rectangle only while the drag object reports it both loaded
		/// and drawn; otherwise returns false with an empty rectangle.
		/// </summary>
		protected override bool GetBoundingRectangle(IDragDropObject dragDropObject, out Basic.TCoordRect br)
		{
			if (dragDropObject is IDragDropDeviceSheet ddDeviceSheet && ddDeviceSheet.GetDeviceSheetLoaded() && ddDeviceSheet.GetDeviceSheetDrawn())
			{
				var schDeviceSheet = deviceSheet as Rt_Schematic.ISch_GraphicalObject;
				br = schDeviceSheet.BoundingRectangle_Full();
				return true;
			}
			br = new Basic.TCoordRect();
			return false;
		}

		protected override bool GetSymbolLoaded(IDragDropObject dragDropObject)
		{
			if (dragDropObject is IDragDropDeviceSheet ddDeviceSheet)
				return ddDeviceSheet.GetDeviceSheetLoaded();
			return false;
		}

		protected override void SetSymbolLoaded(IDragDropObject dragDropObject, bool loaded)
		{
			if (dragDropObject is IDragDropDeviceSheet ddDeviceSheet)
				ddDeviceSheet.SetDeviceSheetLoaded(loaded);
		}

		protected override bool GetSymbolDrawn(IDragDropObject dragDropObject)
		{
			if (dragDropObject is IDragDropDeviceSheet ddDeviceSheet)
				return ddDeviceSheet.GetDeviceSheetDrawn();
			return false;
		}

		protected override void SetSymbolDrawn(IDragDropObject dragDropObject, bool drawn)
		{
			if (dragDropObject is IDragDropDeviceSheet ddDeviceSheet)
				ddDeviceSheet.SetDeviceSheetDrawn(drawn);
		}

		protected override bool HandleEnter(IDragDropObject dragDropObject, RT_ClientServerInterface.IServerDocumentView serverDocumentView)
		{
			var ddObject = dragDropObject as IDragDropDeviceSheet;
			if (ddObject == null)
				return false;
			string parameters = ddObject.GetDeviceSheetParameters();
			// The "as" cast yields null when creation fails or the result is not a sheet symbol;
			// enter then returns false and the loaded flag stays unset.
			deviceSheet = DataModel.SchDataModel.Instance.Helper.CreateDeviceSheet(SchDocument, parameters) as ISchSheetSymbol;
			if (deviceSheet == null)
				return false;
			// Placement starts before the loaded flag is set, so leave and drop finalize placement
			// only when it was actually begun.
			DragMode = DragVaultComponentMode.DeviceSheet;
			SchDocument.InitiatePlacementProcess(deviceSheet);
			ddObject.SetDeviceSheetLoaded(true);
			// Hot spots are rebuilt from scratch: reset, add the document's object hot spots, then
			// remove repeated locations.
			var hotSpots = DataModel.EngineObjects.Utils.HotSpot.HotSpotArrayFactory.Instance.HotSpotArray_WholeDocument();
			hotSpots.Reset();
			hotSpots.AddObjectHotSpots(SchDocument);
			hotSpots.RemoveRedundantLocations();
			return true;
		}

		protected override void HandleLeave(IDragDropObject dragDropObject)
		{
			var ddDeviceSheet = dragDropObject as IDragDropDeviceSheet;
			if (ddDeviceSheet == null)
				return;
			// A symbol still on screen is drawn again inverted to take it off before the drawn
			// flag is cleared.
			if (ddDeviceSheet.GetDeviceSheetDrawn())
			{
				ExportToScreenInvert(deviceSheet);
				ddDeviceSheet.SetDeviceSheetDrawn(false);
			}
			if (ddDeviceSheet.GetDeviceSheetLoaded())
			{
				// Leave finalizes placement and destroys the symbol, whereas drop keeps it by
				// registering it.
				SchDocument.FinalizePlacementProcess(deviceSheet);
				deviceSheet.DestroyObject();
				deviceSheet = null;
			}
			PostProcess();
		}

		protected override void HandleDrop(IDragDropObject dragDropObject)
		{
			var ddDeviceSheet = dragDropObject as IDragDropDeviceSheet;
			if (ddDeviceSheet == null)
				return;
			if (ddDeviceSheet.GetDeviceSheetLoaded())
			{
				SchDocument.FinalizePlacementProcess(deviceSheet);
				// Registers the symbol and repaints it; the field is then cleared so this target
				// no longer holds the placed object.
				SchDocument.I_RegisterInDocument(deviceSheet);
				deviceSheet.GraphicallyInvalidate();
				deviceSheet = null;
			}
			PostProcess();
		}
		#endregion
	}
}
