/*
 * A layer model whose only change from LayerModel is to supply, for each of its via models, a
 * contour to subtract.
 */
using Melnotro.LayerStackManager;
using System.Collections.Generic;

namespace Melnotro.LayerStackManager.Visualization
{
    class PlaneLayerModel : LayerModel
    {
        #region Constructors

        public PlaneLayerModel(ILayer baseLayer)
        : base(baseLayer)
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Each contour uses the via's cap radius and twice its step count, giving the cut-out a
        /// finer outline.
        /// </summary>
        protected override IList<IList<System.Windows.Point>> GetContoursToSubtract()
        {
            var contours = new List<IList<System.Windows.Point>>();
            foreach (var via in this.ViaModels)
            {
                contours.Add(via.GetTransformedContourPoints(via.CapRadius, via.StepCount * 2));
            }

            return contours;
        }

        #endregion
    }
}
