/*
 * Builds the list of top/bottom layer pairs shown as component layers and models one such pair.
 * GetComponentLayers starts with the overlay, paste and solder pairs. It drops them for
 * non-library boards with additional layers enabled, then appends a MechanicalLayerPairModel for
 * each registered mechanical pair whose two layers both resolve to mechanical layer objects.
 */
using PCB;
using RT_PCB;
using System.Collections.Generic;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Models
{
	public class ComponentLayerModel
	{
		public static List<ComponentLayerModel> GetComponentLayers(BoardConfigurationModel model)
		{
			var layersList = new List<ComponentLayerModel>
			{
				new ComponentLayerModel(model,
					model.Board.GetLayerByConstant(TLayerConstant.eTopOverlay),
					model.Board.GetLayerByConstant(TLayerConstant.eBottomOverlay)),
				new ComponentLayerModel(model,
					model.Board.GetLayerByConstant(TLayerConstant.eTopPaste),
					model.Board.GetLayerByConstant(TLayerConstant.eBottomPaste)),
				new ComponentLayerModel(model,
					model.Board.GetLayerByConstant(TLayerConstant.eTopSolder),
					model.Board.GetLayerByConstant(TLayerConstant.eBottomSolder))
			};

			if (!model.Board.IsLibrary && OptionsHelper.UseAdditionalLayers)
			{
				layersList.Clear();
			}

			var mechanicalLayerParis = model.Board.GetMechanicalLayerPairs();

			// The index i is passed on as the pair index. Pairs whose layers do not resolve are
			// skipped, so list positions need not match these indices.
			for (var i = 0; i < mechanicalLayerParis.Count(); i++)
			{
				var pair = mechanicalLayerParis.GetState_LayerPair(i);
				var layerStackId = mechanicalLayerParis.GetState_LayerPairLayerStackID(i);
				var layer1 = model.Board.LayerStackV7.GetState_LayerObject_V7(pair.Layer1) as IPCB_MechanicalLayer;
				var layer2 = model.Board.LayerStackV7.GetState_LayerObject_V7(pair.Layer2) as IPCB_MechanicalLayer;
				if (layer1 != null && layer2 != null)
					layersList.Add(new MechanicalLayerPairModel(model, layer1, layer2, i, layerStackId));
			}
			return layersList;
		}

		/// <summary>
		/// Kept for derived types such as MechanicalLayerPairModel, which receive the owning model.
		/// </summary>
		protected readonly BoardConfigurationModel Model;

		private readonly LayerModel top;
		public virtual LayerModel Top
		{
			get => top;
			set { return; }
		}

		private readonly LayerModel bottom;
		public virtual LayerModel Bottom
		{
			get => bottom;
			set { return; }
		}

		/// <summary>
		/// The base model always reports the non-electrical kind; derived types can override it.
		/// </summary>
		public virtual TMechanicalLayerPairKind PairKind
		{
			get => TMechanicalLayerPairKind.eMechanicalLayerPairKind_NonElectrical;
			set { return; }
		}


		/// <summary>
		/// Leaves top, bottom, SourceName and SourceIdentity unset, for derived types that supply
		/// their own layers.
		/// </summary>
		protected ComponentLayerModel(BoardConfigurationModel model)
		{
			this.Model = model;
		}

		public ComponentLayerModel(
			BoardConfigurationModel model,
			IPCB_LayerObject layerTop,
			IPCB_LayerObject layerBottom) : this(model)
		{
			this.top = new LayerModel(model.Board, layerTop);
			this.bottom = new LayerModel(model.Board, layerBottom);

			// The stack name and identity come from the top layer only.
			this.SourceName = model.Board.GetStackName(layerTop);
			this.SourceIdentity = model.Board.GetStackIdentity(layerTop);
		}

		public string SourceName { get; protected set; }

		public string SourceIdentity { get; protected set; }
	}
}
