/*
 * Handles a library component dragged onto a schematic. Enter parses the drag object's parameter
 * state string; when it carries both a vault and a revision GUID, the placement parameters come
 * from the library interface instead, with part, footprint and visibility choices from the
 * original carried over, before the base class starts the integrated-component drag. Drop builds a
 * small placement parameter set from the dragged component's current location, records a macro
 * entry when recording is on, places the component through the object editor and broadcasts a
 * drag-drop state change. The dragged component is reached through GetGlobalSchComponent rather
 * than a field here.
 */
using System.Collections.Generic;
using Rt_PerformanceAnalytics = RT_PerformanceAnalytics;
using StringBuilder = System.Text.StringBuilder;
using Server = RT_ClientServerInterface;
using Library = RT_LibraryInterface;
using SCHServerInterfaces = SCHInterfaces;

namespace Melnotro.Sch.Core.Interactive
{
	internal class DragDropLibraryComponent : DragDropTargetBase
	{
		#region Constructors
		public DragDropLibraryComponent(SCHInterfaces.ISchDocument schDocument, SCHInterfaces.ISCHPainter painter)
			: base(schDocument, painter)
		{ }
		#endregion

		#region DragDropTargetBase
		/// <summary>
		/// Returns the dragged component's full rectangle only when the drag object reports it
		/// loaded and drawn; otherwise false with an empty rectangle.
		/// </summary>
		protected override bool GetBoundingRectangle(RT_DragDrop.IDragDropObject dragDropObject, out Basic.TCoordRect br)
		{
			if (dragDropObject is RT_DragDrop.IDragDropLibraryComponent ddLibraryComponent
				&& ddLibraryComponent.GetSymbolLoaded() && ddLibraryComponent.GetSymbolDrawn())
			{
				var schComponent = GetGlobalSchComponent() as Rt_Schematic.ISch_GraphicalObject;
				br = schComponent.BoundingRectangle_Full();
				return true;
			}
			br = new Basic.TCoordRect();
			return false;
		}

		protected override bool GetSymbolLoaded(RT_DragDrop.IDragDropObject dragDropObject)
		{
			if (dragDropObject is RT_DragDrop.IDragDropLibraryComponent ddLibraryComponent)
				return ddLibraryComponent.GetSymbolLoaded();
			return false;
		}

		protected override void SetSymbolLoaded(RT_DragDrop.IDragDropObject dragDropObject, bool loaded)
		{
			if (dragDropObject is RT_DragDrop.IDragDropLibraryComponent ddLibraryComponent)
				ddLibraryComponent.SetSymbolLoaded(loaded);
		}

		protected override bool GetSymbolDrawn(RT_DragDrop.IDragDropObject dragDropObject)
		{
			if (dragDropObject is RT_DragDrop.IDragDropLibraryComponent ddLibraryComponent)
				return ddLibraryComponent.GetSymbolDrawn();
			return false;
		}

		protected override void SetSymbolDrawn(RT_DragDrop.IDragDropObject dragDropObject, bool drawn)
		{
			if (dragDropObject is RT_DragDrop.IDragDropLibraryComponent ddLibraryComponent)
				ddLibraryComponent.SetSymbolDrawn(drawn);
		}

		protected override bool HandleEnter(RT_DragDrop.IDragDropObject dragDropObject, RT_ClientServerInterface.IServerDocumentView serverDocumentView)
		{
			var ddObject = dragDropObject as RT_DragDrop.IDragDropLibraryComponent;
			PreProcess();

			var parameters = ddObject.GetSymbolParametersSafe();
			var paramsDict = DataModel.EngineObjects.Utils.ParameterUtils.ParseParametersStateString(parameters);
			LookupStartTimeFromParams(paramsDict);

			// Defaults to unknown and becomes online vault only when both VaultGUID and
			// RevisionGUID are present.
			PlacementSource = Rt_PerformanceAnalytics.TPlacementSource.PLACEMENTSOURCE_UNKNOWN;
			if (paramsDict.TryGetValue("VaultGUID", out string vaultGUID) && paramsDict.TryGetValue("RevisionGUID", out string revisionGUID))
			{
				PlacementSource = Rt_PerformanceAnalytics.TPlacementSource.PLACEMENTSOURCE_ONLINE_VAULT;
				// Get placement parameters.
				var paramsStateString = EDP.Utils.GetLibraryInterface().GetComponentPlacementParameters(RT_Library.TLibIdentifierKind.ULB_LID_ITEM_REVISION, vaultGUID, revisionGUID);
				var paramsDict2 = DataModel.EngineObjects.Utils.ParameterUtils.ParseParametersStateString(paramsStateString);

				// Handle visible parameter list.
				var visibleParamsString = string.Empty;
				// Visibility is rewritten only when ConfigureVisibilityOnAdd equals "True" in any
				// letter case and VisibleOnAddParamList is non-empty; for example "A, B" marks
				// parameters named A and B visible and every other indexed parameter hidden.
				if (paramsDict.TryGetValue("ConfigureVisibilityOnAdd", out string configureVisibilityOnAdd) && configureVisibilityOnAdd.Equals("True", System.StringComparison.OrdinalIgnoreCase)
					&& paramsDict.TryGetValue("VisibleOnAddParamList", out visibleParamsString) && !string.IsNullOrEmpty(visibleParamsString))
				{
					ConfigParamsVisibility(paramsDict2, visibleParamsString);
				}

				// A non-empty PartID and any CurFootPrint from the drag object override the
				// fetched values; CurFootPrint is copied even when empty.
				if (paramsDict.TryGetValue("PartID", out string partID) && !string.IsNullOrEmpty(partID))
				{
					paramsDict2["PartID"] = partID;
				}

				if (paramsDict.TryGetValue("CurFootPrint", out string footPrint))
				{
					paramsDict2["CurFootPrint"] = footPrint;
				}

				// The fetched set replaces the original, so the rebuilt string keeps none of the
				// original keys except PartID and CurFootPrint.
				paramsDict = paramsDict2;
				parameters = DataModel.EngineObjects.Utils.ParameterUtils.JoinParametersIntoString(paramsDict);
			}

			return BeginDragIntegratedComponent(parameters, paramsDict, dragDropObject);
		}

		/// <summary>
		/// Walks ParameterName0, ParameterName1 and so on until the first missing index, setting
		/// ParameterVisible with the same index to "True" when the name is in the comma-separated
		/// list and "False" otherwise. A gap stops the walk: names at indices 0 and 2 only update
		/// index 0.
		/// </summary>
		private void ConfigParamsVisibility(Dictionary<string, string> parameters, string visibleParamListString)
		{
			var index = 0;
			var lisParamNames = visibleParamListString.Split(new [] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < lisParamNames.Length; ++i)
			{
				// Trimming lets "A, B" match A and B; the later Contains compares strings
				// ordinally, so letter case must match.
				lisParamNames[i] = lisParamNames[i].Trim();
			}
			while (true)
			{
				var indexStr = index.ToString();
				if (!parameters.TryGetValue("ParameterName" + indexStr, out string paramName))
					break;

				var visible = System.Linq.Enumerable.Contains(lisParamNames, paramName) ? "True" : "False";
				parameters["ParameterVisible" + indexStr] = visible;

				++index;
			}
		}

		protected override void HandleLeave(RT_DragDrop.IDragDropObject dragDropObject)
		{
			if (dragDropObject is RT_DragDrop.IDragDropLibraryComponent ddLibraryComponent
				&& ddLibraryComponent.GetSymbolDrawn())
			{
				ExportToScreenInvert(GetGlobalSchComponent());
				ddLibraryComponent.SetSymbolDrawn(false);
			}
			DragLeavePostProcess();
		}

		/// <summary>
		/// When the client's macro manager is recording, adds a SCH PLACE_LIBRARY_COMPONENT record
		/// shaped as {"Params":"&lt;tempParams&gt;","Location":"&lt;parameters&gt;"}. HandleDrop
		/// passes the whole placement string, ModalMode included, as the Location value.
		/// </summary>
		private void SetupMacroManager(string tempParams, string parameters)
		{
			var client = DXP.GlobalVars.Client;
			using (var macroManager = new Base.Utils.ComWrapperExt<Server.IMacroManager>(client.GetMacroManager(), client, false))
			{
				// A null manager or any state other than recording writes nothing.
				if (macroManager.Value != null && macroManager.Value.GetState() == Server.TMacroManagerState.MRECORD_ON)
				{
					var sb = new StringBuilder(128);
					sb.Append('{');
					sb.Append('"');
					sb.Append("Params");
					sb.Append('"');
					sb.Append(':');
					sb.Append('"');
					sb.Append(tempParams);
					sb.Append('"');
					sb.Append(',');
					sb.Append('"');
					sb.Append("Location");
					sb.Append('"');
					sb.Append(':');
					sb.Append('"');
					sb.Append(parameters);
					sb.Append('"');
					sb.Append('}');
					macroManager.Value.AddRecord("SCH", "PLACE_LIBRARY_COMPONENT", sb.ToString());
				}
			}
		}

		protected override void HandleDrop(RT_DragDrop.IDragDropObject dragDropObject)
		{
			var ddObject = dragDropObject as RT_DragDrop.IDragDropLibraryComponent;
			// Without a loaded symbol there is nothing to place, so only cleanup runs.
			if (!ddObject.GetSymbolLoaded())
			{
				PostProcess();
				return;
			}

			const string ModalMode = "True";
			SCHInterfaces.IGraphicalObject sch_component = GetGlobalSchComponent();
			var parameters = ddObject.GetSymbolParametersSafe();
			var paramsDict = DataModel.EngineObjects.Utils.ParameterUtils.ParseParametersStateString(parameters);
			// Keys compare case-insensitively; the set holds ModalMode=True, the component's
			// current X and Y, and PlacingFromDatabase only when the drag parameters carry it.
			var placeParamsDict = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);
			#region Add Modal Mode parameter.
			placeParamsDict.Add("ModalMode", ModalMode);
			var location = sch_component.GetState_Location();
			placeParamsDict.Add("Location.x", location.X.ToString());
			placeParamsDict.Add("Location.y", location.Y.ToString());
			if (paramsDict.TryGetValue("PlacingFromDatabase", out string dbPlacingValue))
			{
				placeParamsDict.Add("PlacingFromDatabase", dbPlacingValue);
			}
			#endregion

			var placeParams = DataModel.EngineObjects.Utils.ParameterUtils.JoinParametersIntoString(placeParamsDict);

			// The macro record is written before placement is attempted.
			SetupMacroManager(parameters, placeParams);

			SCHInterfaces.IGraphicalObject newObj = null;
			SCHInterfaces.ISCH_DocumentInterface SchServerDoc = SchDocument.ServerDocument();
			using (var graphicalView = new Base.Utils.ComWrapperExt<SCHInterfaces.ISCH_GraphicalViewInterface>(SchServerDoc.GetFirstGraphicalView(), SchServerDoc, false))
			{
				var bad = new System.Text.StringBuilder(placeParams);
				// newObj is filled through the ref argument; if it stays null nothing is
				// repainted.
				ObjectEditor.PlaceObject(Rt_Schematic.TObjectId.eComponent, bad, Rt_Schematic.TPlacementMode.PLACEMENT_INSERT, SchDocument, graphicalView.Value, ref newObj, sch_component, 0);
			}

			if (newObj != null)
			{
				newObj.GraphicallyInvalidate();
			}

			PostProcess();

			// Broadcast after cleanup so listeners see the drag-drop state change for this drag
			// object.
			DXP.DragDropNotification ddNotification = new DXP.DragDropNotification(DXP.DragDropNotification.TypeOfNotification.DragDropStateChanged, ddObject);
			DXP.GlobalVars.Client.BroadcastNotification(ddNotification);
		}
		#endregion
	}
}
