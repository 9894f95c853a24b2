/*
 * Customizes layer editing for PE stackups by overriding the handler-selection hooks of
 * LayerEditorBase. Adding a PE layer goes through IntelliAddPELayerImpl, and both single-step and
 * intelli moves of a PE layer go through the PE up and down implementations. Those move
 * implementations shift a layer together with a partner from its first Compatibility group. They
 * check the result with IsLayerStackTransformationValid and undo both moves when the check fails.
 * Further overrides add PE limits to validation and tighten property editing, fixed layers and
 * isolation after insert.
 */
using System;
using Melnotro.ExtensibleLibraries;
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Extensions;
using Melnotro.LayerStackManager;
using Melnotro.LayerStackManager.Implementation.DataModel;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Implementation.Editors;
using Melnotro.LayerStackManager.Services;
using System.Linq;

namespace Melnotro.LayerStackManager.PEStackup.Editors
{
  internal class PELayerEditor : LayerEditorBase
  {
    #region Constructors

		public PELayerEditor(IStackupDocumentInternal document) : base(document)
		{
		}

    #endregion

    /// <summary>
    /// Selects the handler for the IntelliAddLayer operation that should be called. 
    /// </summary>
    protected override Func<StackupDataModel, ITypeMetadata, Guid, Guid?, ILayer> SelectIntelliAddLayerHandler(IStackup stackup, ITypeMetadata layerType, Guid stackId,
                                                                                        Guid? refLayerId)
    {
      //PE Conductive Layers
      if (layerType.IsPEConductiveLayer())
      {
        // Conductive and non-conductive PE layers share the same insert handler, and any other
        // type falls through to the base selection.
        return IntelliAddPELayerImpl;
      }

      if (layerType.IsPENonConductiveLayer())
      {
        return IntelliAddPELayerImpl;
      }

      return base.SelectIntelliAddLayerHandler(stackup, layerType, stackId, refLayerId);
    }

    /// <summary>
    /// Requires a non-null refLayerId, because .Value is read unconditionally. A reference layer
    /// among the bottom outer layers is replaced by the first main layer, and one among the top
    /// outer layers by the last main layer, so the insert is anchored on a main layer instead. When
    /// the insert returns null, isolation is skipped and null is returned.
    /// </summary>
    private ILayer IntelliAddPELayerImpl(StackupDataModel stackupDataModel, ITypeMetadata layerType, Guid stackId, Guid? refLayerId)
    {
      var stackInfo = stackupDataModel.Stackup.GetLayerStackInfo(stackId);
      ILayer layer = null;
      var refLayer = stackupDataModel.Stackup.GetLayer(new LayerId(refLayerId.Value, stackId));

      if(stackInfo.BotOuterLayers.Contains(refLayer)){
        refLayer = stackInfo.FirstMainLayer;
      }
      if (stackInfo.TopOuterLayers.Contains(refLayer))
      {
        refLayer = stackInfo.LastMainLayer;
      }

      //Insert the layer
      layer = InsertDefaultLayerImpl(stackupDataModel, null, layerType.Id, stackId, refLayer.Id, false);
      //Special handling of PE stackup
      //Ensure that the layer inserted does not belong to Compatibility Group
      //Or any other type
      if (layer != null && ShouldIsolateLayer(layer))
      {
        // Isolation applies only when ShouldIsolateLayer agrees, which in this editor means the
        // new layer is a PE layer.
        EnsureLayerIsolatedImpl(stackupDataModel, layer);
      }
      return layer;
    }

    #region MoveLayer Handlers

    #region MoveLayerOnePositionUp

    /// <summary>
    /// A PE layer moved by one position is routed to the same handler as an intelli move, so
    /// single-step and intelli moves behave alike for PE layers. A missing or non-PE layer uses the
    /// base handler.
    /// </summary>
    protected override Func<StackupDataModel, LayerId, bool> SelectMoveLayerOnePositionUpHandler(IStackup stackup, LayerId layerId)
    {
      var layer = stackup.GetLayer(layerId);

      //PE Layers
      if (layer != null && layer.IsPELayer())
      {
        return PEIntelliMoveLayerUpImpl;
      }

      return base.SelectMoveLayerOnePositionUpHandler(stackup, layerId);
    }

    #endregion

		#region MoveLayerOnePositionDown

    /// <summary>
    /// Mirrors the up case: PE layers use PEIntelliMoveLayerDownImpl instead of the base one-step
    /// handler.
    /// </summary>
    protected override Func<StackupDataModel, LayerId, bool> SelectMoveLayerOnePositionDownHandler(IStackup stackup, LayerId layerId)
    {
      var layer = stackup.GetLayer(layerId);

      //PE Layers
      if (layer != null && layer.IsPELayer())
      {
        return PEIntelliMoveLayerDownImpl;
      }

      return base.SelectMoveLayerOnePositionDownHandler(stackup, layerId);
    }

		#endregion

		#region IntelliMoveLayerUp

		protected override Func<StackupDataModel, LayerId, bool> SelectIntelliMoveLayerUpHandler(IStackup stackup, LayerId layerId)
		{
			var layer = stackup.GetLayer(layerId);

			//PE Layers
			if (layer != null && layer.IsPELayer())
			{
				return PEIntelliMoveLayerUpImpl;
			}

			return base.SelectIntelliMoveLayerUpHandler(stackup, layerId);
		}

		/// <summary>
		/// Returns false without changing anything in three cases: the layer has nothing above it,
		/// it has no group whose name starts with Compatibility, or no layer above shares that
		/// group apart from the master stack mid layer. Otherwise it moves the layer relative to
		/// that partner and then the partner relative to the original layer above, so both shift
		/// together.
		/// </summary>
		protected virtual bool PEIntelliMoveLayerUpImpl(StackupDataModel stackupDataModel, LayerId layerId)
    {
      var stackup = stackupDataModel.Stackup;
      var stackId = layerId.StackId;
      ILayerStackInfo stackInfo = stackup.GetLayerStackInfo(stackId);
      var layer = stackup.GetLayer(layerId);
				
      var layerAbove = layer.GetLayerAbove();

      if (layerAbove == null)
        return false;

      var groupName = layer.GetFirstGroupStartsWith("Compatibility");
      if (string.IsNullOrEmpty(groupName))
      {
        return false;
      }

      // The first match above in the same group becomes the partner, and the master stack mid
      // layer is never picked.
      var layerBelowLayer = layer.GetLayersAbove().FirstOrDefault(l => l.BelongsToGroup(groupName) &&
          l != stackInfo.MasterStackMidLayer);
      if (layerBelowLayer != null)
      {
        MoveLayerOperation(stackupDataModel, layerId, layerBelowLayer.Id, true);
        MoveLayerOperation(stackupDataModel, layerBelowLayer.LayerId, layerAbove.Id, false);

        // Stack info is read again after the moves and compared with the snapshot taken before
        // them.
        var stackInfoAfter = stackup.GetLayerStackInfo(stackId);
        if (IsLayerStackTransformationValid(stackInfo, stackInfoAfter))
        {
          return true;
        }

        // The check failed, so both moves are reverted in reverse order, again anchored on the
        // original layer above, and false is returned.
        MoveLayerOperation(stackupDataModel, layerBelowLayer.LayerId, layerId.Id, false);
        MoveLayerOperation(stackupDataModel, layerId, layerAbove.Id, false);
      }
      return false;
    }

		#endregion

		#region IntelliMoveLayerDown

		protected override Func<StackupDataModel, LayerId, bool> SelectIntelliMoveLayerDownHandler(IStackup stackup, LayerId layerId)
		{
			var layer = stackup.GetLayer(layerId);

			//PE Layers
			if (layer != null && layer.IsPELayer())
			{
				return PEIntelliMoveLayerDownImpl;
			}

			return base.SelectIntelliMoveLayerDownHandler(stackup, layerId);
		}

		/// <summary>
		/// Same scheme as PEIntelliMoveLayerUpImpl toward the bottom. It needs a layer below and a
		/// partner below in the first Compatibility group other than the master stack mid layer. It
		/// validates against the snapshot taken before the moves and reverts both moves when
		/// validation fails.
		/// </summary>
		protected virtual bool PEIntelliMoveLayerDownImpl(StackupDataModel stackupDataModel, LayerId layerId)
    {
      var stackup = stackupDataModel.Stackup;
			var stackId = layerId.StackId;
			ILayerStackInfo stackInfo = stackup.GetLayerStackInfo(stackId);
			var layer = stackup.GetLayer(layerId);

      var layerBelow = layer.GetLayerBelow();
      if (layerBelow == null)
        return false;
      var groupName = layer.GetFirstGroupStartsWith("Compatibility");
      if (string.IsNullOrEmpty(groupName))
      {
        return false;
      }

      var layerAboveLayer = layer.GetLayersBelow().FirstOrDefault(l => l.BelongsToGroup(groupName) &&
            l != stackInfo.MasterStackMidLayer);

      if (layerAboveLayer != null)
      {
        MoveLayerOperation(stackupDataModel, layerId, layerAboveLayer.Id, false);
        MoveLayerOperation(stackupDataModel, layerAboveLayer.LayerId, layerBelow.Id, true);
        var stackInfoAfter = stackup.GetLayerStackInfo(stackId);
        if (IsLayerStackTransformationValid(stackInfo, stackInfoAfter))
        {
          return true;
        }

        MoveLayerOperation(stackupDataModel, layerAboveLayer.LayerId, layerId.Id, true);
        MoveLayerOperation(stackupDataModel, layerId, layerBelow.Id, true);
      }
      return false;
    }

    #endregion

    #endregion

    /// <summary>
    /// Only narrows the base result: a property the base locks stays locked. ComponentPlacement is
    /// locked even where the base allows it; for PE conductive layers its value is set by the
    /// component's PostProcessLayersDataChanges.
    /// </summary>
    protected override bool CanEditPropertyImpl(IStackup stackup, ILayer layer, IPropertyMetadata property)
    {
      var returnValue = base.CanEditPropertyImpl(stackup, layer, property);
      if (returnValue)
      {
        if (property.Id.Name == "ComponentPlacement") //No Overriding of default componentPlacement allowed in PE Layers
          returnValue = false;
      }
      return returnValue;
    }

    /// <summary>
    /// Replaces the base rule without calling it. Exactly the top and bottom overlay and solder
    /// mask layers count as fixed, and every other layer passes this check.
    /// </summary>
    protected override bool IsLayerNotMovable(ILayerStackInfo stackInfo, ILayer layer)
    {
      return layer == stackInfo.BotOverlayLayer || layer == stackInfo.TopOverlayLayer ||
          layer == stackInfo.TopSolderMaskLayer || layer == stackInfo.BotSolderMaskLayer;
    }

    /// <summary>
    /// The PE move handlers use this to accept or roll back a move, and it returns false at the
    /// first failing rule, with the base check first. For example, with 33 electric layers after
    /// the change the result is false, while 32 can still pass. A stack left with only one PE layer
    /// also fails.
    /// </summary>
    protected override bool IsLayerStackTransformationValid(ILayerStackInfo stackInfoBefore, ILayerStackInfo stackInfoAfter)
    {
        
      var baseReturnValue = base.IsLayerStackTransformationValid(stackInfoBefore, stackInfoAfter);
      if (!baseReturnValue)
        return false;

      var numOfElectricLayers = stackInfoAfter.ElectricLayers.Count;
      if (numOfElectricLayers > 32) //PE Uses only 32
      {
        return false;
      }

      //Ensure that we still have at least two PE layers
      var numOfConductiveLayers = stackInfoAfter.Layers.Count(c => c.IsPELayer());
      if (numOfConductiveLayers < 2)
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// PE layers are isolated after insert; this is the condition IntelliAddPELayerImpl checks.
    /// </summary>
    protected override bool ShouldIsolateLayer(ILayer layer)
    {
      return layer.IsPELayer();
    }

  }

}
