/*
 * Serves as the base for the entries in the board's system color list. GetSystemColors builds that
 * list in a fixed order of 16 entries, mixing layer-backed colors with dedicated subclasses. By
 * default an entry has only Color2, reports Color1 as 0, is always visible and cannot be hidden;
 * subclasses override these to add a second color or a visibility toggle.
 */
using System.Collections.Generic;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Models
{
    public abstract class SystemColorModel
    {
        private const string DefaultColorForNewNetsName = "Connection Lines";

        protected readonly Infra.BoardModel Board;
        private readonly string name;

        /// <summary>
        /// Builds new instances on every call. Two layer-backed entries receive an empty name, and
        /// the workspace start/end model appears twice, once with false and once with true.
        /// </summary>
        public static List<SystemColorModel> GetSystemColors(Infra.BoardModel boardModel)
        {
            return new List<SystemColorModel>
            {
                new LayerSystemColorModel(boardModel, boardModel.GetLayerByConstant(RT_PCB.TLayerConstant.eLayerConstant_DefaultRatColor), DefaultColorForNewNetsName),
                new SelectionAndHighlightColorModel(boardModel),
                new LayerSystemColorModel(boardModel, boardModel.GetLayerByConstant(RT_PCB.TLayerConstant.eLayerConstant_DesignatorDisplaySystemColor), string.Empty),
                new LayerSystemColorModel(boardModel, boardModel.GetLayerByConstant(RT_PCB.TLayerConstant.eLayerConstant_CommentDisplaySystemColor),string.Empty),
                new OriginMarkerColorModel(boardModel),
                new ComponentReferencePointColorModel(boardModel),
                new ThreeDBodyReferencePointColorModelReference(boardModel),
                new ThreeDBodyReferencePointColorModelCustom(boardModel),
                new DrcErrorMarkersColorModel(boardModel, boardModel.GetLayerByConstant(RT_PCB.TLayerConstant.eLayerConstant_ErrorMarkerColor)),
                new ViolationMarkersColorModel(boardModel, boardModel.GetLayerByConstant(RT_PCB.TLayerConstant.eLayerConstant_ViolationMarkerColor)),
                new BoardLineAreaColorModel(boardModel),
                new SheetLineAreaColorModel(boardModel),
                new WorkspaceStartEndColorModel(boardModel, false),
                new WorkspaceStartEndColorModel(boardModel, true),
                new FirstSecondDimensionLineColorModel(boardModel),
                new AreaTouchRectangleSelectionColorModel(boardModel),
            };
        }

        public SystemColorModel(Infra.BoardModel boardModel, string name)
        {
            Board = boardModel;
            this.name = name;
        }

        /// <summary>
        /// By default there is no first color: it reads 0 and discards any write.
        /// </summary>
        public virtual uint Color1 
        { 
            get => 0; 
            set => _ = value; 
        }

        public abstract uint Color2 
        { 
            get; 
            set;
        }

        public virtual bool HasColor1 => false;

        /// <summary>
        /// By default the entry always reads visible and ignores writes; CanBeHidden is false to
        /// match.
        /// </summary>
        public virtual bool IsVisible 
        { 
            get => true; 
            set => _ = value; 
        }

        public virtual bool CanBeHidden => false;

        public string Name => name;
    }
}
