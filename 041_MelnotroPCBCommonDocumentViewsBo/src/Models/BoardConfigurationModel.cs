/*
 * Builds a settings model over one open board document for a configuration panel: view mode, grid,
 * view configurations, layer sets, mechanical layer pairs, object visibility, 3D and blending
 * options. OnInit creates the BoardModel and fills system colors, object visibility and 3D layers.
 * UpdateLayersetsAndStackLayers fills the layer collections and UpdateTabLayers fills Layers, so
 * members that read those lists need those calls first. Most properties read or write state on
 * Board and then refresh the view, many also marking the document modified. Some actions are sent
 * as client process messages rather than direct calls. OnClosing and Dispose release the document
 * reference and Board.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra;
using DXP;
using PCB;
using PCBInterfaces;
using RT_ClientServerInterface;
using RT_PCB;
using xPCBTypes;
using GlobalVars = DXP.GlobalVars;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Models
{
	/// <summary>
	/// Owns the document reference passed to the constructor and the BoardModel created in OnInit;
	/// both are released in Dispose, and OnClosing releases the reference.
	/// </summary>
	public class BoardConfigurationModel : IDisposable
	{
		#region Service

		/// <summary>
		/// Static layer wrappers shared by all instances; noLayer is passed where no real layer
		/// applies, as when clearing the route tool path or when no active layer is found in
		/// SaveLayerSet.
		/// </summary>
		private static global::PCB.V7_Layer noLayer = new V7_Layer(TV6_Layer.eNoLayer);
		/// <summary>
		/// The fine grid layer; IsShowGrid and GridColor always change it together with
		/// coarseGridLayer so the two grids stay in step.
		/// </summary>
		private static global::PCB.V7_Layer gridLayer = new V7_Layer(TLayerConstant.eGridColor1);
		private static global::PCB.V7_Layer coarseGridLayer = new V7_Layer(TLayerConstant.eGridColor10);

		#endregion


		private ServerDocumentReference documentReference;

		public BoardConfigurationModel(ServerDocumentReference documentReference)
		{
			this.documentReference = documentReference;
		}

		#region Recources

		public List<LayerModel> OtherLayers { get; } = new List<LayerModel>();

		#endregion

		#region Board

		public BoardModel Board { get; private set; }

		#endregion



		#region Init and Close

		/// <summary>
		/// A document that is not a PCB document returns early, leaving Board null so IsInitialized
		/// stays false and the Init helpers never run.
		/// </summary>
		internal void OnInit(IServerDocument doc)
		{
			if (!(doc is IPCBDocumentInterface boardDoc))
			{
				return;
			}
			// Board must be assigned before the three Init calls, because each builds its models
			// from this.Board.
			this.Board = new BoardModel(boardDoc);
			InitSystemColors();
			InitObjectsVisibility();
			Init3DSettings();
		}

		internal void OnActivating(IServerDocument doc)
		{
		}

		/// <summary>
		/// Clears Board without disposing it. Dispose will then find Board and documentReference
		/// null and leave them alone.
		/// </summary>
		internal void OnClosing(IServerDocument doc)
		{
			this.Board = null;
			this.documentReference.Dispose();
			this.documentReference = null;
		}

		/// <summary>
		/// True only between a successful OnInit and OnClosing or Dispose; almost every other
		/// member dereferences Board without a null check.
		/// </summary>
		internal bool IsInitialized => this.Board != null;

		/// <summary>
		/// The null-conditional covers only Document, so this must not be read after OnClosing or
		/// Dispose have cleared documentReference.
		/// </summary>
		internal string FileName => this.documentReference.Document?.GetFileName();

		#endregion

		#region ViewMode

		/// <summary>
		/// The getter reads the live 3D state; the setter sends a switch command instead of
		/// changing state, so the getter reflects the new mode only once the command has run.
		/// </summary>
		public ViewModeEnum ViewMode
		{
			get => this.Board.GraphicalInterface.Is3D() ? ViewModeEnum.ThreeD : ViewModeEnum.TwoD;
			set
			{
				// When the client does not implement IProcessLauncher the change is silently
				// dropped.
				if ((GlobalVars.Client as IProcessLauncher) == null)
					return;
				// ThreeD selects "PCB:SwitchTo3D"; any other value, TwoD included, selects
				// "PCB:SwitchTo2D".
				var pds = new System.Text.StringBuilder((value == ViewModeEnum.ThreeD)?"PCB:SwitchTo3D":"PCB:SwitchTo2D");
				(GlobalVars.Client as IProcessLauncher).SendMessage(pds, new System.Text.StringBuilder(""), 1, GlobalVars.Client.GetCurrentView());
			}
		}

		#endregion
		#region Singlelayer

		/// <summary>
		/// Setting the mode refreshes and marks the document modified, while CycleSingleLayerMode
		/// below only updates the view.
		/// </summary>
		public TSingleLayerMode SingleLayerMode
		{
			get => this.Board.GraphicalConfiguration.GetState_SingleLayerMode();
			set
			{
				this.Board.GraphicalConfiguration.SetState_SingleLayerMode(value);
				this.Board.RefreshViewAndSetModified();
			}
		}

		public void CycleSingleLayerMode()
		{
			this.Board.GraphicalConfiguration.CycleSingleLayerMode();
			this.Board.UpdateView();
		}

		#endregion
		#region Grid

		public bool IsShowGrid
		{
			// Reads only the fine grid layer; the setter keeps the coarse grid layer in the same
			// state.
			get => this.Board.GraphicalConfiguration2D.GetState_ToggleLayers(gridLayer.Data);
			set
			{
				this.Board.GraphicalConfiguration2D.SetState_ToggleLayers(gridLayer.Data, value);
				this.Board.GraphicalConfiguration2D.SetState_ToggleLayers(coarseGridLayer.Data, value);
				// The grid cursor is rebuilt after both toggles so it matches the new grid
				// visibility.
				this.Board.GraphicalInterface.ReGridCursor();
				this.Board.RefreshViewAndSetModified();
			}
		}

		public uint GridColor
		{
			get => this.Board.SystemOptions.GetState_LayerColors_V7(gridLayer.Data);
			set
			{
				this.Board.SystemOptions.SetState_LayerColors_V7(gridLayer.Data, value);
				// The coarse grid color is derived from the fine grid color with lightness factor
				// 1.3, so setting one color updates both grids.
				var coarseColor = PcbHelper.ChangeLightness(value, 1.3f);
				this.Board.SystemOptions.SetState_LayerColors_V7(coarseGridLayer.Data, coarseColor);
				this.Board.GraphicalInterface.ReGridCursor();
				// Refreshes and then does a full update but does not mark the document modified.
				this.Board.RefreshView();
				this.Board.FullUpdateView();
			}
		}

		#endregion
		#region View Configurations

		/// <summary>
		/// Lazy iterator that rereads the configuration count on every pass; each model carries its
		/// position i, which SaveConfiguration and RemoveConfiguration use later to address it.
		/// </summary>
		public IEnumerable<ViewConfigurationModel> GetViewConfigurations()
		{
			for (var i = 0; i < this.Board.ViewConfigurationManager.GetState_ViewConfigurationCount(); i++)
			{
				yield return new ViewConfigurationModel(this.Board.ViewConfigurationManager.GetState_ViewConfiguration(i), i, this.Board.ViewConfigurationManager.CanEditConfiguration(i));
			}
		}

		internal void ChangeConfiguration(string name)
		{
			// For a name such as "Default" the parameter string becomes
			// "Kind=PCBView|_Value_=Default".
			var par = new System.Text.StringBuilder("Kind=PCBView|_Value_=" + name);
			(GlobalVars.Client as IProcessLauncher)?.SendMessage(new System.Text.StringBuilder("PCB:ChangeViewConfiguration"), par, 1,
GlobalVars.Client.GetCurrentView());
			// The document is marked modified even when the client is not a process launcher and
			// no message was sent.
			this.Board.SetModified();
		}

		/// <summary>
		/// Stores the current view state under the given name; the caller-supplied index is not
		/// checked against the manager and only goes into the returned model, which is marked
		/// editable.
		/// </summary>
		public ViewConfigurationModel AddConfiguration(string name, int index)
		{
			this.Board.ViewConfigurationManager.SaveCurrentViewConfiguration(this.Board.Board, name);
			return new ViewConfigurationModel(name, index, true);
		}

		/// <summary>
		/// Replaces a stored configuration by removing it at its recorded index and saving the
		/// current view under the same name.
		/// </summary>
		public void SaveConfiguration(ViewConfigurationModel configuration)
		{
			this.Board.ViewConfigurationManager.RemoveViewConfiguration(configuration.Index);
			this.Board.ViewConfigurationManager.SaveCurrentViewConfiguration(this.Board.Board, configuration.Name);
		}

		public void RemoveConfiguration(ViewConfigurationModel configuration)
		{
			this.Board.ViewConfigurationManager.RemoveViewConfiguration(configuration.Index);
		}

		#endregion
		#region Layers and Layersets

		/// <summary>
		/// Rebuilds every layer collection from the board. The set, signal, component and
		/// mechanical lists are replaced with new instances, while OtherLayers keeps its list and
		/// is cleared and refilled in place.
		/// </summary>
		internal void UpdateLayersetsAndStackLayers(LayerSetModel currentLayerSet)
		{
			// Fill up layersets
			this.LayerSets = LayerSetModel.GetAllLayerSets(this.Board);

			// Fill up signal and planes
			this.SignalAndPlaneLayers = SignalAndPlaneLayerModel.GetSignalAndPlaneLayers(this);

			// Fill up component layers
			this.ComponentLayers = ComponentLayerModel.GetComponentLayers(this);

			// Fill up mechanical layers
			this.MechanicalLayers = MechanicalLayerModel.GetMechanicalLayers(this);

			// Fill up other layers
			this.OtherLayers.Clear();
			// Walks all layers, including non-editable ones, and keeps only those in the
			// other-layers category.
			foreach (var layer in this.Board.GetLayersByCategory(
				this.Board.GetLayerIterator_IncludeNonEditable(),
				new[] {TLayerCategory.eCategoryOtherLayers}))
			{
				this.OtherLayers.Add(new LayerModel(this.Board, layer));
			}

			// Mechanical layer names are synced only for non-library boards with additional layers
			// enabled, the same condition under which GetComponentLayers drops the fixed overlay,
			// paste and solder pairs.
			if (!this.Board.IsLibrary && OptionsHelper.UseAdditionalLayers)
			{
				this.Board.SyncMechanicalLayersNameFromLSM();
			}
		}

		public List<LayerSetModel> LayerSets { get; private set; }

		/// <summary>
		/// Registers the pair on the board, wraps both layer objects with the returned pair index
		/// and appends the wrapper to ComponentLayers. Both layers are then enabled and shown
		/// between PostponeRefreshAndModify and CommitRefreshAndModify.
		/// </summary>
		internal ComponentLayerModel AddMechanicalPair(string stackID, MechanicalLayerModel layer1, MechanicalLayerModel layer2)
		{
			var pairIndex = this.Board.AddMechanicalLayerPair(stackID, layer1.TV7Layer, layer2.TV7Layer);

			var pair = new MechanicalLayerPairModel(this,
				this.Board.LayerStackV7.GetState_LayerObject_V7(layer1.TV7Layer) as IPCB_MechanicalLayer,
				this.Board.LayerStackV7.GetState_LayerObject_V7(layer2.TV7Layer) as IPCB_MechanicalLayer,
				pairIndex, stackID);

			this.ComponentLayers.Add(pair);

			this.Board.PostponeRefreshAndModify();
			layer1.IsEnabled = true;
			layer2.IsEnabled = true;
			layer1.IsVisible = true;
			layer2.IsVisible = true;
			this.Board.CommitRefreshAndModify();
			return pair;
		}

		/// <summary>
		/// Re-registers a pair with new layers under the same stack identity; if the old pair
		/// cannot be removed nothing changes. ComponentLayers and the pair model are not updated
		/// here.
		/// </summary>
		internal void EditLayerPair(MechanicalLayerPairModel pair, MechanicalLayerModel layer1, MechanicalLayerModel layer2)
		{
			if (!this.Board.RemoveMechanicalLayerPair(pair.Top.TV7Layer, pair.Bottom.TV7Layer))
			{
				return;
			}
			this.Board.AddMechanicalLayerPair(pair.SourceIdentity, layer1.TV7Layer, layer2.TV7Layer);
			this.Board.PostponeRefreshAndModify();
			layer1.IsEnabled = true;
			layer2.IsEnabled = true;
			layer1.IsVisible = true;
			layer2.IsVisible = true;
			this.Board.CommitRefreshAndModify();
		}

		/// <summary>
		/// Resolves the layer object for one side of an edited pair. A newLayerNumber of -1 means
		/// keep the current layer, so the layer at mechLayer.IndexInFamily is returned unchanged.
		/// </summary>
		internal IPCB_MechanicalLayer EditLayerInPair(MechanicalLayerModel mechLayer, int newLayerNumber, string newLayerName, bool isNew, bool isMechLayerInPair)
		{
			if (newLayerNumber != -1)
			{
				// The target layer is always renamed, even when it is the side's current layer.
				var newLayerObject = this.Board.MasterLayerStack.GetMechanicalLayer(newLayerNumber);

				newLayerObject.SetState_LayerName(newLayerName);

				// Moving onto a disabled layer enables and shows it. Example: side on layer 3, new
				// number 5: layer 5 is enabled, primitives move from 3 to 5 and layer 3 is
				// disabled and removed from MechanicalLayers.
				if (!newLayerObject.GetState_MechLayerEnabled())
				{
					this.Board.GraphicalConfiguration.SetState_ToggleLayers(newLayerObject.V7_LayerID(), true);
					newLayerObject.SetState_MechLayerEnabled(true);
					if (mechLayer.IndexInFamily != newLayerNumber)
					{
						this.Board.Board.RepositionPrimitivesFromLayerToLayer(mechLayer.TV7Layer, newLayerObject.V7_LayerID());
						// isMechLayerInPair is true when this layer is the other side's new
						// target, as in a top/bottom swap, so it must stay enabled.
						if (!isMechLayerInPair)
						{
							this.MechanicalLayers.Remove(mechLayer);
							mechLayer.IsEnabled = false;
						}
					}
				}
				// New pairs drop the old layer even when the target was already enabled; if the
				// branch above already removed it, List.Remove just returns false.
				if (isNew && mechLayer.IndexInFamily != newLayerNumber)
					if (!isMechLayerInPair)
					{
						this.MechanicalLayers.Remove(mechLayer);
						mechLayer.IsEnabled = false;
					}

				return newLayerObject;
			}
			else
			{
				return this.Board.MasterLayerStack.GetMechanicalLayer(mechLayer.IndexInFamily);
			}
		}

		/// <summary>
		/// Edits a pair by layer number: the old registration is removed, each side is resolved
		/// through EditLayerInPair, and the pair is added back with the new layers, the same stack
		/// identity and the given kind. Nothing changes if removal fails.
		/// </summary>
		internal void EditLayerPair(TMechanicalLayerPairKind layerPairKind, MechanicalLayerPairModel pair, int newLayer1, int newLayer2, bool isNew = false)
		{
			if (!this.Board.RemoveMechanicalLayerPair(pair.Top.TV7Layer, pair.Bottom.TV7Layer))
			{
				return;
			}
			var topMechLayer = (MechanicalLayerModel)pair.Top;
			var bottomMechLayer = (MechanicalLayerModel)pair.Bottom;

			// Names are kept only when they match after stripping the side words. For example "Top
			// Assembly" and "Bottom Assembly" both give "Assembly", so both names are kept;
			// otherwise each layer gets the default name for its new number.
			var topLayerNamePrefix = topMechLayer.Name?.Replace("Top ", "");
			var bottomLayerNamePrefix = bottomMechLayer.Name?.Replace("Bottom ", "");
			var isEquel = topLayerNamePrefix == bottomLayerNamePrefix;

			var newLayerName = isEquel
				? topMechLayer.Name // "Top xxx"
				: LayerNameGeneratorHelper.GetLayerDefaultName(newLayer1);
			var newLayerNameBottom = isEquel
				? bottomMechLayer.Name // "Bottom xxx"
				: LayerNameGeneratorHelper.GetLayerDefaultName(newLayer2);

			// Each side is flagged when its current index equals the other side's new number.
			// Swapping top 3 and bottom 4 to 4 and 3 flags both, so neither is disabled.
			var topLayer = EditLayerInPair(topMechLayer, newLayer1, newLayerName, isNew, topMechLayer.IndexInFamily == newLayer2);
			var bottomLayer = EditLayerInPair(bottomMechLayer, newLayer2, newLayerNameBottom, isNew, bottomMechLayer.IndexInFamily == newLayer1);

			this.Board.AddMechanicalLayerPair(pair.SourceIdentity, topLayer.V7_LayerID(), bottomLayer.V7_LayerID(), layerPairKind);
			// Nothing happens between these two calls; the pair only commits the pending refresh
			// and the modified state.
			this.Board.PostponeRefreshAndModify();
			this.Board.CommitRefreshAndModify();
		}

		/// <summary>
		/// Returns false without changing anything when the board reports the layers cannot be
		/// cleared or the pair cannot be unregistered. Otherwise it removes the pair, clears both
		/// layers, drops them from the lists and disables them.
		/// </summary>
		internal bool DeleteLayerPair(MechanicalLayerPairModel pair)
		{
			if (!this.Board.CanClearLayerPair(pair.MechanicalTop.TV7Layer, pair.MechanicalBottom.TV7Layer, false))
				return false;
			if (!this.Board.RemoveMechanicalLayerPair(pair.Top.TV7Layer, pair.Bottom.TV7Layer))
			{
				return false;
			}

			this.ComponentLayers.Remove(pair);
			this.Board.PostponeRefreshAndModify();
			this.Board.ClearLayer(pair.MechanicalTop.TV7Layer, true);
			this.Board.ClearLayer(pair.MechanicalBottom.TV7Layer, true);

			this.MechanicalLayers.Remove(pair.MechanicalTop);
			this.MechanicalLayers.Remove(pair.MechanicalBottom);
			pair.MechanicalTop.IsEnabled = false;
			pair.MechanicalBottom.IsEnabled = false;

			this.Board.CommitRefreshAndModify();
			return true;
		}

		internal void SetLayerToolPath(MechanicalLayerModel mechLayer)
		{
			SetLayerToolPathImpl(mechLayer.TV7Layer);
		}

		internal void ClearLayerToolPath()
		{
			SetLayerToolPathImpl(noLayer.Data);
		}

		/// <summary>
		/// Sets the route tool path layer; ClearLayerToolPath passes noLayer. It commits refresh
		/// and modify without a matching PostponeRefreshAndModify call.
		/// </summary>
		private void SetLayerToolPathImpl(Basic.TV7_Layer layer)
		{
			this.Board.SetRouteToolPathLayer(layer);
			this.Board.CommitRefreshAndModify();
		}

		/// <summary>
		/// Creates a new mechanical layer in the master stack, enabled, visible and given the
		/// default name for its number. It is added to MechanicalLayers only after the commit.
		/// </summary>
		internal MechanicalLayerModel AddMechanicalLayer()
		{
			this.Board.PostponeRefreshAndModify();
			var newLayer = new MechanicalLayerModel(this, this.Board.MasterLayerStack.AddMechanicalLayer())
			{
				IsEnabled = true,
				IsVisible = true
			};
			newLayer.Name = LayerNameGeneratorHelper.GetLayerDefaultName(newLayer.IndexInFamily);
			this.Board.CommitRefreshAndModify();
			this.MechanicalLayers.Add(newLayer);
			return newLayer;
		}

		/// <summary>
		/// Like AddMechanicalLayer, but it neither adds the layer to MechanicalLayers nor brackets
		/// the changes with postpone and commit; the caller must do both as needed.
		/// </summary>
		internal MechanicalLayerModel CreateMechanicalLayer()
		{
			var newLayer = new MechanicalLayerModel(this, this.Board.MasterLayerStack.AddMechanicalLayer())
			{
				IsEnabled = true,
				IsVisible = true
			};
			newLayer.Name = LayerNameGeneratorHelper.GetLayerDefaultName(newLayer.IndexInFamily);
			return newLayer;
		}

		/// <summary>
		/// Wraps the existing mechanical layer at layerNumber, enables and shows it, and assigns it
		/// the default name for its number.
		/// </summary>
		internal MechanicalLayerModel GetMechanicalLayer(int layerNumber)
		{
			var newLayer = new MechanicalLayerModel(this, this.Board.MasterLayerStack.GetMechanicalLayer(layerNumber))
			{
				IsEnabled = true,
				IsVisible = true
			};
			newLayer.Name = LayerNameGeneratorHelper.GetLayerDefaultName(newLayer.IndexInFamily);
			return newLayer;
		}

		/// <summary>
		/// ClearLayer is called with false here; only when it succeeds is the layer dropped from
		/// MechanicalLayers and disabled.
		/// </summary>
		internal bool DeleteMechanicalLayer(MechanicalLayerModel mechLayer)
		{
			if (this.Board.ClearLayer(mechLayer.TV7Layer, false))
			{
				this.MechanicalLayers.Remove(mechLayer);
				mechLayer.IsEnabled = false;
				return true;
			}
			return false;
		}

		/// <summary>
		/// IndexOf uses the list's equality, so a set that is not in LayerSets changes nothing.
		/// Positions in LayerSets must match the manager's indices for MakeCurrent to select the
		/// right set.
		/// </summary>
		public void SetCurrentLayerSet(LayerSetModel value)
		{
			int index = this.LayerSets.IndexOf(value);
			if (index != -1)
			{
				this.Board.LayerSetManager.MakeCurrent(index);
				this.Board.LayerSetManager.ApplyCurrentLayerSet();
				this.Board.UpdateCurrentLayerSet();
				// In 3D the set's layers are also copied into the 2D visible layers.
				if (this.Board.GraphicalInterface.Is3D())
				{
					this.Board.GraphicalConfiguration2D.SetState_VisibleLayers(this.Board.LayerSetManager.GetState_LayerSetByIndex(index).GetLayers());
				}
			}
		}

		public List<LayerModel> Layers { get; private set; }

		/// <summary>
		/// Layers is filled only here, so ActiveLayer returns null until this has run.
		/// </summary>
		internal void UpdateTabLayers()
		{
			// Fill up master layers
			this.Layers = LayerModel.GetAllVisibleLayers(this.Board);
		}

		public LayerModel ActiveLayer
		{
			get
			{
				// Matches the board's current layer to an entry in Layers by Id; gives null when
				// Layers is unset or the current layer is not among the visible layers.
				uint currentLayerId = this.Board.CurrentLayer.ID;
				return this.Layers?.FirstOrDefault(x => x.Id == currentLayerId);
			}
			set
			{
				if (value == null)
					return;

				// Null assignments are ignored; changing the layer refreshes the view but does not
				// mark the document modified.
				this.Board.CurrentLayer = value.TV7Layer;
				this.Board.RefreshView();
			}
		}

		public bool IsViewFromBottom
		{
			get => this.Board.GraphicalInterface.GetState_BoardFlipped();
			set
			{
				// Setting the value the board already has returns early, because the flip command
				// toggles rather than setting a direction.
				if (this.Board.GraphicalInterface.GetState_BoardFlipped() == value)
				{
					return;
				}

				var par = new System.Text.StringBuilder("MODE=FORCESCREENCENTERFLIP");
				(GlobalVars.Client as IProcessLauncher)?.SendMessage(
					new System.Text.StringBuilder("PCB:FlipBoard"),
					par,
					par.Length,
					GlobalVars.Client.GetCurrentView());
			}
		}

		public int CreateLayerSet()
		{
			// Creates a layer set from the currently visible layers and marks the document
			// modified.
			var newLS = this.Board.LayerSetManager.NewLayerSetFromVisible();
			this.Board.SetModified();
			return newLS;
		}

		public void ImportLayerSet()
		{
			this.Board.LayerSetManager.Import_LayerSets();
			this.Board.SetModified();
		}

		public void ExportLayerSet()
		{
			// Export writes layer sets out only, so the document is not marked modified.
			this.Board.LayerSetManager.Export_LayerSets();
		}

		public void SaveLayerSet(LayerSetModel currentLayerSet)
		{
			// Builds a fresh layer set from the layers visible now, through the PCB server module.
			var visibleLayers = (GlobalVars.Client.GetServerModuleByName("PCB") as IPCB_ServerInterface).LayerSet().CreateLayerSet();

			foreach (var visibleLayer in this.Board.GetAllVisibleLayers().Select(layer => layer.V7_LayerID()))
			{
				visibleLayers.Include(visibleLayer);
			}
			// Saves under the current set's name with the active layer, or noLayer when none
			// matches, together with the current flip state.
			this.Board.LayerSetManager.UpdateLayerSetV7(
					currentLayerSet.Name,
					ActiveLayer?.TV7Layer ?? noLayer.Data,
					visibleLayers,
					IsViewFromBottom);
			this.Board.SetModified();
		}

		public void DeleteLayerSet(LayerSetModel currentLayerSet)
		{
			var index = currentLayerSet.Name;
			// The local list entry is removed before the manager removes its set by name.
			LayerSets.Remove(currentLayerSet);
			this.Board.LayerSetManager.RemoveLayerSet(index);
			this.Board.SetModified();
		}

		#endregion
		#region SignalAndPlaneLayers

		public List<SignalAndPlaneLayerModel> SignalAndPlaneLayers { get; private set; }

		#endregion
		#region AvailableMechanicalLayers

		/// <summary>
		/// Recomputed on every read, so each access builds a new list.
		/// </summary>
		public List<MechanicalLayerModel> AvailableMechanicalLayers => MechanicalLayerModel.GetAvailableMechanicalLayers(this);

		#endregion
		#region Component Layers

		public List<ComponentLayerModel> ComponentLayers { get; private set; }

		#endregion
		#region MechanicalLayers

		public List<MechanicalLayerModel> MechanicalLayers { get; private set; }

		internal bool AnyMechanicalLayerAvailable()
		{
			return this.Board.GetFirstAvailableMechanicalLayer() != null;
		}

		#endregion

		#region LayersUpdate
		/// <summary>
		/// Disable updates to refresh the documentation until update methods won't be finished
		/// </summary>
		public void BeginLayersUpdate()
		{
			// Must be paired with EndLayersUpdate; the board stays locked until then.
			this.Board.Board.SetState_IsLocked(true);
		}

		/// <summary>
		/// Enable updates to refresh the documentation at once
		/// </summary>
		public void EndLayersUpdate()
		{
			this.Board.Board.SetState_IsLocked(false);
			this.Board.UpdateView();
		}

		/// <summary>
		/// SignalAndPlaneLayers, ComponentLayers and MechanicalLayers are dereferenced without
		/// checks, so UpdateLayersetsAndStackLayers must have run before this.
		/// </summary>
		public void Clear()
		{
			this.Layers?.Clear();
			this.LayerSets?.Clear();
			this.OtherLayers.Clear();
			this.SignalAndPlaneLayers.Clear();
			this.ComponentLayers.Clear();
			this.MechanicalLayers.Clear();
		}
		#endregion

		#region SystemColorRegion

		private void InitSystemColors()
		{
			this.SystemColors = SystemColorModel.GetSystemColors(this.Board);
		}

		public List<SystemColorModel> SystemColors { get; private set; }

		#endregion

		#region VisibilityRegion

		/// <summary>
		/// Builds one visibility model per object kind, thirteen in all, once during OnInit.
		/// </summary>
		private void InitObjectsVisibility()
		{
			ObjectsVisibility = new List<VisibilityModelBase>
			{
				new PadsVisibility(this.Board),
				new ViasVisibility(this.Board),
				new ArcsVisibility(this.Board),
				new TracksVisibility(this.Board),
				new PolygonsVisibility(this.Board),
				new RegionsVisibility(this.Board),
				new FillsVisibility(this.Board),
				new TextsVisibility(this.Board),
				new RoomsVisibility(this.Board),
				new DimensionsVisibility(this.Board),
				new KeepoutsVisibilityModel(this.Board),
				new CoordinatesVisibility(this.Board),
				new ThreeDBodyVisibility(this.Board)
			};
		}

		public List<VisibilityModelBase> ObjectsVisibility { get; private set; }

		#endregion

		#region

		public double ThreeDBoardThicknessFactor
		{
			get => this.Board.GraphicalConfiguration3D.GetState_BoardThicknessScaling();
			set
			{
				this.Board.GraphicalConfiguration3D.SetState_BoardThicknessScaling(value);
				this.Board.RefreshViewAndSetModified();
			}
		}

		public ThreeDProjectionEnum ThreeDProjectionMode
		{
			get => this.Board.GraphicalConfiguration3D.GetState_IsPerspective()
				? ThreeDProjectionEnum.Perspective
				: ThreeDProjectionEnum.Orthographic;

			set
			{
				this.Board.GraphicalConfiguration3D.SetState_IsPerspective(value == ThreeDProjectionEnum.Perspective);
				this.Board.RefreshViewAndSetModified();
			}
		}

		/// <summary>
		/// The system-colors flag maps to ColorByLayer when true and to RealisticColors when false.
		/// </summary>
		public ThreeDColorModeEnum ThreeDColorMode
		{
			get => this.Board.GraphicalConfiguration3D.GetState_UseSysColorsFor3D()
				? ThreeDColorModeEnum.ColorByLayer
				: ThreeDColorModeEnum.RealisticColors;
			set
			{
				this.Board.GraphicalConfiguration3D.SetState_UseSysColorsFor3D(value == ThreeDColorModeEnum.ColorByLayer);
				this.Board.RefreshViewAndSetModified();
			}
		}

		/// <summary>
		/// Both read the live 3D state on each access.
		/// </summary>
		public bool IsColorByLayer => ThreeDColorMode == ThreeDColorModeEnum.ColorByLayer;
		public bool IsRealisticColors => ThreeDColorMode == ThreeDColorModeEnum.RealisticColors;

		public List<ThreeDLayerModelBase> ThreeDLayers { get; private set; }

		/// <summary>
		/// Shown when either embedded bodies or linked step models are shown; setting it applies
		/// one value to both.
		/// </summary>
		public bool IsShow3DBodies
		{
			get
			{
				var embedded = this.Board.GraphicalConfiguration3D.GetState_ShowComponentBodies();
				var linked = this.Board.GraphicalConfiguration3D.GetState_ShowComponentStepModels();
				return embedded || linked;
			}
			set
			{
				this.Board.GraphicalConfiguration3D.SetState_ShowComponentBodiesOption(value ? TShowModel.eShowModel_True : TShowModel.eShowModel_False);
				this.Board.GraphicalConfiguration3D.SetState_ShowComponentStepModelsOption(value ? TShowModel.eShowModel_True : TShowModel.eShowModel_False);
				this.Board.RefreshViewAndSetModified();
			}
		}

		private void Init3DSettings()
		{
			this.ThreeDLayers = ThreeDLayerModelBase.Get3DLayers(this);
		}

		#endregion
		#region
		/// <summary>
		/// The dimmed, highlighted and masked factors update the view without marking the document
		/// modified.
		/// </summary>
		public int DimmedObjectsFactor
		{
			get => this.Board.SystemOptions.GetState_FilteredObjectsBlend();
			set
			{
				this.Board.SystemOptions.SetState_FilteredObjectsBlend(value);
				this.Board.UpdateView();
			}
		}

		public int HighlightedObjectsFactor
		{
			get => this.Board.SystemOptions.GetState_HighlightObjectsBlend();
			set
			{
				this.Board.SystemOptions.SetState_HighlightObjectsBlend(value);
				this.Board.UpdateView();
			}
		}

		public int MaskedObjectsFactor
		{
			get => this.Board.SystemOptions.GetState_BackgroundMaskLevel();
			set
			{
				this.Board.SystemOptions.SetState_BackgroundMaskLevel(value);
				this.Board.UpdateView();
			}
		}

		public bool IsShowTestPoints
		{
			get => this.Board.GraphicalConfiguration2D.GetState_ShowTestPoints();
			set
			{
				this.Board.GraphicalConfiguration2D.SetState_ShowTestPoints(value);
				this.Board.RefreshViewAndSetModified();
			}
		}

		public bool IsStatusInfo
		{
			get => this.Board.GraphicalConfiguration2D.GetState_ShowStatusInfo();
			set
			{
				this.Board.GraphicalConfiguration2D.SetState_ShowStatusInfo(value);
				this.Board.RefreshViewAndSetModified();
			}
		}

		public bool IsShowPadNets
		{
			get => this.Board.GraphicalConfiguration2D.GetState_ShowPadNets();
			set
			{
				this.Board.GraphicalConfiguration2D.SetState_ShowPadNets(value);
				this.Board.RefreshViewAndSetModified();
			}
		}

		public bool IsShowPadNumbers
		{
			get => this.Board.GraphicalConfiguration2D.GetState_ShowPadNumbers();
			set
			{
				this.Board.GraphicalConfiguration2D.SetState_ShowPadNumbers(value);
				this.Board.RefreshViewAndSetModified();
			}
		}

		public bool IsShowViaNets
		{
			get => this.Board.GraphicalConfiguration2D.GetState_ShowViaNets();
			set
			{
				this.Board.GraphicalConfiguration2D.SetState_ShowViaNets(value);
				this.Board.RefreshViewAndSetModified();
			}
		}

		public bool IsShowViaSpan
		{
			get => this.Board.GraphicalConfiguration2D.GetState_ShowViaSpan();
			set
			{
				this.Board.GraphicalConfiguration2D.SetState_ShowViaSpan(value);
				this.Board.RefreshViewAndSetModified();
			}
		}

		public bool IsShowAllConnectionsInSingleLayerMode
		{
			get => this.Board.GraphicalConfiguration2D.GetState_AllConnectionsInSingleLayerMode();
			set
			{
				this.Board.GraphicalConfiguration2D.SetState_AllConnectionsInSingleLayerMode(value);
				this.Board.RefreshViewAndSetModified();
			}
		}

		public bool IsUseLayerColorsForConnectionDrawing
		{
			get => this.Board.GraphicalConfiguration2D.GetState_MultiColoredConnections();
			set
			{
				this.Board.GraphicalConfiguration2D.SetState_MultiColoredConnections(value);
				this.Board.RefreshViewAndSetModified();
			}
		}

		/// <summary>
		/// The getter queries the command state for the color override and returns its state flag;
		/// the setter launches the same command. For example true sends "ColorOverrideActive=TRUE".
		/// </summary>
		public bool IsNetColorOverride
		{
			get
			{
				var par = new System.Text.StringBuilder("ColorOverrideActive=");
				bool val = false, state = false, chk = false;
				this.Board.CommandLauncher.GetCommandState(new System.Text.StringBuilder("ConfigureColorOverride"), par,
				GlobalVars.Client.GetCurrentView(), ref val, ref state, ref chk, new System.Text.StringBuilder(""), new System.Text.StringBuilder(""));
				return state;
			}
			set
			{
				var par = new System.Text.StringBuilder("ColorOverrideActive=" + (value?"TRUE":"FALSE"));
				this.Board.CommandLauncher.LaunchCommand(new System.Text.StringBuilder("ConfigureColorOverride"), par, par.Length,
				GlobalVars.Client.GetCurrentView());
			}
		}

		public bool IsRepeatedNetNamesonTracks
		{
			// Any display kind other than Repeated reads as false; setting false selects Single.
			get => this.Board.GraphicalConfiguration2D.GetState_DisplayNetNamesOnTracks() == TDisplayNetNamesOnTracksKind.eShowNetNamesOnTracksKind_Repeated;
			set
			{
				this.Board.GraphicalConfiguration2D.SetState_DisplayNetNamesOnTracks(value
					? TDisplayNetNamesOnTracksKind.eShowNetNamesOnTracksKind_Repeated
					: TDisplayNetNamesOnTracksKind.eShowNetNamesOnTracksKind_Single);
				this.Board.RefreshViewAndSetModified();
			}
		}

		public bool IsShowSpecialStringsHandles
		{
			get => this.Board.GraphicalConfiguration2D.GetState_ShowSpecialStringsHandles();
			set
			{
				this.Board.GraphicalConfiguration2D.SetState_ShowSpecialStringsHandles(value);
				this.Board.RefreshViewAndSetModified();
			}
		}

		public bool IsSingleModeAvailable => this.Board.GraphicalConfiguration2D.GetState_IsAnySingleLayerModeAvailable();

		#endregion

		/// <summary>
		/// Safe to call after OnInit, after OnClosing, or more than once.
		/// </summary>
		public void Dispose()
		{
			this.Board?.Dispose();
			this.Board = null;
			this.documentReference?.Dispose();
			this.documentReference = null;
		}
	}
}
