/*
 * Handles an offline vault component dragged onto a schematic, where the data needed to build its
 * symbol may not be ready when the drag enters. Enter sets the placement source and runs
 * pre-processing; if the data is ready it loads the symbol at once, otherwise it accepts the drag
 * and the drag-over override retries loading on each move. Loading checks the revision's content
 * type and child lists, asks the resolved library interface for offline placement parameters and
 * passes them to the base class's integrated-component drag. Erasing on leave, the bounding
 * rectangle and placement on drop act only in IntegratedComponent drag mode.
 */
using SCHInterfaces;
using Library = RT_LibraryInterface;

#pragma warning disable IDE0079 // Remove unnecessary suppression
#pragma warning disable IDE1006 // Naming Styles

namespace Melnotro.Sch.Core.Interactive
{
	public class DragDropOfflineVaultComponent : DragDropTargetBase
	{
		#region Constructors
		public DragDropOfflineVaultComponent(ISchDocument schDocument, ISCHPainter painter)
			: base(schDocument, painter)
		{ }
		#endregion

		#region DragdropTargetBase
		/// <summary>
		/// Returns true whenever the symbol is loaded and drawn, but fills the rectangle only in
		/// IntegratedComponent mode; in any other mode the rectangle stays empty.
		/// </summary>
		protected override bool GetBoundingRectangle(RT_DragDrop.IDragDropObject dragDropObject, out Basic.TCoordRect br)
		{
			br = new Basic.TCoordRect();
			if (dragDropObject is RT_DragDrop2.IDragDropOfflineVaultComponent ddOfflineVaultComponent && ddOfflineVaultComponent.GetSymbolLoaded() && ddOfflineVaultComponent.GetSymbolDrawn())
			{
				if (DragMode == DragVaultComponentMode.IntegratedComponent)
				{
					var schComponent = GetGlobalSchComponent() as Rt_Schematic.ISch_GraphicalObject;
					br = schComponent.BoundingRectangle_Full();
				}
				return true;
			}
			return false;
		}

		protected override bool GetSymbolLoaded(RT_DragDrop.IDragDropObject dragDropObject)
		{
			if (dragDropObject is RT_DragDrop2.IDragDropOfflineVaultComponent ddOfflineVaultComponent)
				return ddOfflineVaultComponent.GetSymbolLoaded();
			return false;
		}

		protected override void SetSymbolLoaded(RT_DragDrop.IDragDropObject dragDropObject, bool loaded)
		{
			if (dragDropObject is RT_DragDrop2.IDragDropOfflineVaultComponent ddOfflineVaultComponent)
				ddOfflineVaultComponent.SetSymbolLoaded(loaded);
		}

		protected override bool GetSymbolDrawn(RT_DragDrop.IDragDropObject dragDropObject)
		{
			if (dragDropObject is RT_DragDrop2.IDragDropOfflineVaultComponent ddOfflineVaultComponent)
				return ddOfflineVaultComponent.GetSymbolDrawn();
			return false;
		}

		protected override void SetSymbolDrawn(RT_DragDrop.IDragDropObject dragDropObject, bool drawn)
		{
			if (dragDropObject is RT_DragDrop2.IDragDropOfflineVaultComponent ddOfflineVaultComponent)
				ddOfflineVaultComponent.SetSymbolDrawn(drawn);
		}

		protected override bool HandleEnter(RT_DragDrop.IDragDropObject dragDropObject, RT_ClientServerInterface.IServerDocumentView serverDocumentView)
		{
			if (dragDropObject is RT_DragDrop2.IDragDropOfflineVaultComponent ddOfflineVaultComponent)
			{
				PlacementSource = RT_PerformanceAnalytics.TPlacementSource.PLACEMENTSOURCE_ONLINE_VAULT;
				PreProcess();
				if (!ddOfflineVaultComponent.GetDataReady())
					return true;
				return LoadSymbol(ddOfflineVaultComponent);
			}
			return false;
		}

		private bool LoadSymbol(RT_DragDrop2.IDragDropOfflineVaultComponent dragVaultComponent)
		{
			// An empty vault GUID fails without touching the loaded or data-ready flags.
			if (string.IsNullOrEmpty(dragVaultComponent.GetVaultGUID()))
			{
				return false;
			}

			Rt_EDMS.IULB_ItemRevision revision = dragVaultComponent.GetRevision();
			using (var revisionWrapper = new Base.Utils.ComWrapperExt<Rt_EDMS.IULB_ItemRevision>(revision, dragVaultComponent, false))
			{
				// Only a non-null revision whose content type GUID matches this one, in any letter
				// case, is loaded; anything else fails with the flags untouched.
				if (revision == null || !System.String.Equals(revision.GetContentTypeGUID(), "CB3C11C4-E317-11DF-B822-12313F0024A2", System.StringComparison.OrdinalIgnoreCase))
					return false;

				var childRevisionList = dragVaultComponent.GetChildRevisionList();
				var childRevisionLinkList = dragVaultComponent.GetChildRevisionLinkList();
				using (var childRevisionListW = new Base.Utils.ComWrapperExt<RT_CommonInterfaces.IInterfaces>(childRevisionList, dragVaultComponent, false))
				using (var childRevisionLinkListW = new Base.Utils.ComWrapperExt<RT_CommonInterfaces.IInterfaces>(childRevisionLinkList, dragVaultComponent, false))
				{
					// Missing child revision lists also fail before any flag changes.
					if (childRevisionList == null || childRevisionLinkList == null)
						return false;

					var loaded = BeginDragOfflineVaultComponent(dragVaultComponent, revision, childRevisionList, childRevisionLinkList);
					// The loaded flag mirrors the result; a failed load also clears data-ready, so
					// HandleDragOver stops retrying until the drag object sets it again.
					dragVaultComponent.SetSymbolLoaded(loaded);
					if (!loaded)
						dragVaultComponent.SetDataReady(false);
					return loaded;
				}
			}
		}

		private bool BeginDragOfflineVaultComponent(RT_DragDrop2.IDragDropOfflineVaultComponent dragVaultComponent, Rt_EDMS.IULB_ItemRevision revision, RT_CommonInterfaces.IInterfaces childList, RT_CommonInterfaces.IInterfaces childLinkList)
		{
			var configVisibilityFolder = dragVaultComponent.GetConfigVisibilityFolder();
			// The resolved interface may be null; the null-conditional call then yields a null
			// string, treated as failure like an empty one.
			var libIntfc = Base.Utils.IoCProvider.Resolve<Library.ILibraryInterface>();
			using (var configVisibilityWrapper = new Base.Utils.ComWrapperExt<Rt_EDMS.IULB_Folder>(configVisibilityFolder, dragVaultComponent, false))
			{
				var paramsStateString = libIntfc?.GetOfflineComponentPlacementParameters(dragVaultComponent.GetVaultGUID(), dragVaultComponent.GetVaultHRID(), revision, childList, childLinkList, configVisibilityFolder, dragVaultComponent.GetPartID(), dragVaultComponent.GetFootprintGUID());
				if (string.IsNullOrEmpty(paramsStateString))
				{
					return false;
				}

				var paramsDict = DataModel.EngineObjects.Utils.ParameterUtils.ParseParametersStateString(paramsStateString);
				return BeginDragIntegratedComponent(paramsStateString, paramsDict, dragVaultComponent);
			}
		}

		protected override void HandleLeave(RT_DragDrop.IDragDropObject dragDropObject)
		{
			if (dragDropObject is RT_DragDrop2.IDragDropOfflineVaultComponent ddOfflineVaultComponent)
			{
				if (ddOfflineVaultComponent.GetSymbolDrawn())
				{
					// The component is erased only in integrated mode, but the drawn flag is
					// cleared in every mode.
					if (DragMode == DragVaultComponentMode.IntegratedComponent)
						ExportToScreenInvert(GetGlobalSchComponent());
					ddOfflineVaultComponent.SetSymbolDrawn(false);
				}
				// Runs only for offline vault drag objects; any other object leaves with nothing
				// done.
				DragLeavePostProcess();
			}
		}

		protected override void HandleDrop(RT_DragDrop.IDragDropObject dragDropObject)
		{
			var ddOfflineVaultComponent = dragDropObject as RT_DragDrop2.IDragDropOfflineVaultComponent;
			if (!ddOfflineVaultComponent.GetSymbolLoaded())
			{
				PostProcess();
				return;
			}

			// Placement happens only in integrated mode, with ModalMode=True and the current X and
			// Y; unlike the library component target there is no PlacingFromDatabase, macro record
			// or broadcast, and other modes only run PostProcess.
			if (DragMode == DragVaultComponentMode.IntegratedComponent)
			{
				const string ModalMode = "True";
				var globalSchComponent = GetGlobalSchComponent();
				var vName = globalSchComponent.GetState_Location();
				var placeParamsDict = new System.Collections.Generic.Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);
				placeParamsDict.Add("ModalMode", ModalMode);
				placeParamsDict.Add("Location.x", vName.X.ToString());
				placeParamsDict.Add("Location.y", vName.Y.ToString());

				var sch_DocumentInterface = SchDocument.ServerDocument();
				using (var graphicalView = new Base.Utils.ComWrapperExt<SCHInterfaces.ISCH_GraphicalViewInterface>(sch_DocumentInterface.GetFirstGraphicalView(), sch_DocumentInterface, false))
				{
					var bad = new System.Text.StringBuilder(DataModel.EngineObjects.Utils.ParameterUtils.JoinParametersIntoString(placeParamsDict));
					SCHInterfaces.IGraphicalObject obj = null;

					ObjectEditor.PlaceObject(
						Rt_Schematic.TObjectId.eComponent,
						bad, Rt_Schematic.TPlacementMode.PLACEMENT_INSERT, SchDocument,
						graphicalView.Value, ref obj, globalSchComponent, 0);

					if (obj != null)
						obj.GraphicallyInvalidate();
				}
			}

			PostProcess();
		}

		/// <summary>
		/// On each move, returns early in an invalid state; while unloaded, tries LoadSymbol when
		/// data is ready and skips base handling until loading succeeds. Moves before the data
		/// arrives return early, and the first move after it arrives loads and continues into the
		/// base handler.
		/// </summary>
		public override void HandleDragOver(RT_DragDrop.IDragDropObject argDragDropInfo)
		{
			if (InvalidState())
				return;

			//sometimes we don't have enough data for shows check here
			if (!GetSymbolLoaded(argDragDropInfo))
			{
				if (argDragDropInfo is RT_DragDrop2.IDragDropOfflineVaultComponent ddOfflineVaultComponent)
				{
					if (ddOfflineVaultComponent.GetDataReady())
						LoadSymbol(ddOfflineVaultComponent);
				}
				if (!GetSymbolLoaded(argDragDropInfo))
				{
					return;
				}
			}
			base.HandleDragOver(argDragDropInfo);
		}
		#endregion
	}
}
