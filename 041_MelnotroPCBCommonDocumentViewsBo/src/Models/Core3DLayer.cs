/*
 * Exposes the board core as a 3D layer whose color, visibility and opacity are read from and
 * written to the board's 3D graphical configuration. Each write is followed by a view refresh that
 * also marks the board modified.
 */
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Models
{
    public class Core3DLayer : ThreeDLayerModelBase
    {
        /// <summary>
        /// Uses the fixed layer name "Core"; the second constructor lets the caller choose the
        /// name.
        /// </summary>
        public Core3DLayer(BoardConfigurationModel model)
            : base(model, "Core")
        { }

        public Core3DLayer(BoardConfigurationModel boardModel, string name)
            : base(boardModel, name)
        { }

        public override uint Color
        {
            get
            {
                // With color-by-layer on, the getter returns the board area color from system
                // options instead of the stored core color.
                if (Model.IsColorByLayer)
                    return Model.Board.SystemOptions.GetState_BoardAreaColor();

                return Model.Board.GraphicalConfiguration3D.GetState_3DBoardCoreColor();
            }
            set
            {
                // Writes are ignored unless realistic colors are on, so reading Color after
                // setting it may not return the value just set.
                if (Model.IsRealisticColors)
                {
                    Model.Board.GraphicalConfiguration3D.SetState_3DBoardCoreColor(value);
                    Model.Board.RefreshViewAndSetModified();
                }
            }
        }
        public override bool IsVisible
        {
            get
            {
                return Model.Board.GraphicalConfiguration3D.GetState_ShowBoardCore();
            }
            set
            {
                Model.Board.GraphicalConfiguration3D.SetState_ShowBoardCore(value);
                Model.Board.RefreshViewAndSetModified();
            }
        }
        public override float Opacity
        {
            get { return Model.Board.GraphicalConfiguration3D.GetState_3DBoardCoreColorOpacity(); }
            set
            {
                Model.Board.GraphicalConfiguration3D.SetState_3DBoardCoreColorOpacity(value);
                // Unlike the other setters, this refresh goes through DelayedInvoke instead of
                // running at once.
                DelayedInvoke.Execute(Model.Board.RefreshViewAndSetModified);
            }
        }
    }
}
