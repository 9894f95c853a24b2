/*
 * Defines two snap-point entries that differ only in which Board.GraphicalConfiguration2D options
 * they use: the component body reference point and custom snap points. Each has a single color in
 * Color2 and a show flag behind IsVisible, and each can be hidden. Every setter writes the option
 * first and then calls RefreshViewAndSetModified, so the redraw sees the new value and the
 * document is marked modified.
 */
namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Models
{
    public class ThreeDBodyReferencePointColorModelReference : SystemColorModel
    {
        private const string ThreeDBodyReferencePointColorName = "3D Body Reference Point";
        public ThreeDBodyReferencePointColorModelReference(Infra.BoardModel boardModel) : base(boardModel, ThreeDBodyReferencePointColorName) { }

        public override uint Color2
        {
            get { return Board.GraphicalConfiguration2D.GetState_ComponentBodyRefPointColor(); }
            set
            {
                Board.GraphicalConfiguration2D.SetState_ComponentBodyRefPointColor(value);
                Board.RefreshViewAndSetModified();
            }
        }

        public override bool IsVisible
        {
            // The reference-point entry's visibility is the ShowComponentSnapReference flag, while
            // its color is the ComponentBodyRefPointColor option.
            get { return Board.GraphicalConfiguration2D.GetState_ShowComponentSnapReference(); }
            set
            {
                Board.GraphicalConfiguration2D.SetState_ShowComponentSnapReference(value);
                Board.RefreshViewAndSetModified();
            }
        }

        public override bool CanBeHidden { get { return true; } }
    }

    /// <summary>
    /// Same shape as the reference entry above but bound to the custom snap point color and the
    /// ShowComponentSnapCustom flag.
    /// </summary>
    public class ThreeDBodyReferencePointColorModelCustom : SystemColorModel
    {
        private const string ThreeDBodyCustomPointColorName = "Custom Snap Points";
        public ThreeDBodyReferencePointColorModelCustom(Infra.BoardModel boardModel) : base(boardModel, ThreeDBodyCustomPointColorName) { }

        public override uint Color2
        {
            get { return Board.GraphicalConfiguration2D.GetState_ComponentBodySnapPointColor(); }
            set
            {
                Board.GraphicalConfiguration2D.SetState_ComponentBodySnapPointColor(value);
                Board.RefreshViewAndSetModified();
            }
        }

        public override bool IsVisible
        {
            get { return Board.GraphicalConfiguration2D.GetState_ShowComponentSnapCustom(); }
            set
            {
                Board.GraphicalConfiguration2D.SetState_ShowComponentSnapCustom(value);
                Board.RefreshViewAndSetModified();
            }
        }

        public override bool CanBeHidden { get { return true; } }
    }
}
