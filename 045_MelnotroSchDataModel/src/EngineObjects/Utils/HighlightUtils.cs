/*
 * Adjusts a rectangle that is about to be zoomed to, using the workspace's navigation zoom
 * precision. Below the maximum precision of 100, the target is either replaced by the current view
 * or shifted and clipped within the document bounds.
 */
using Melnotro.Dxp.Interfaces;
using Melnotro.Edp.Classes.Utils;
using Melnotro.Sch.Base.Utils;
using RT_Workspace;

namespace Melnotro.Sch.DataModel.EngineObjects.Utils
{
    public static class HighlightUtils
    {
        public static void CorrectWithNavigationZoomPrecision(SCHInterfaces.ISchDocument schDocument, ref Basic.TCoordRect zoomRect)
        {
            // Without a focused project the zoom rectangle is returned unchanged.
            var workspace = DXP.GlobalVars.DXPWorkSpace as IWorkspace;
            IProject masterProject = workspace?.DM_FocusedProject();
            if (masterProject == null)
                return;

            using (new ComWrapperExt<IProject>(masterProject, workspace, false))
            {
                int zoomPrecision = workspace.DM_NavigationZoomPrecision();
                CorrectWithZoomPrecision(schDocument, ref zoomRect, zoomPrecision, 100);
            }
        }
        private static void CorrectWithZoomPrecision(SCHInterfaces.ISchDocument schDocument, ref Basic.TCoordRect zoomRect, int zoomPrecision, int maxZoomPrecision)
        {
            // At full precision the rectangle is not adjusted.
            if (zoomPrecision == maxZoomPrecision)
                return;

            // The remainder of the precision as a fraction; for example, precision 80 of 100 gives
            // 0.2.
            double restInPercent = (double)(maxZoomPrecision - zoomPrecision) / maxZoomPrecision;
            var ownBoundingRectangle = schDocument.GetState_OwnBoundingRectangle();

            // With 0.2 and a document 10000 wide, width is 2000. Height uses Top minus Bottom.
            int width = (int)(restInPercent * (ownBoundingRectangle.Right - ownBoundingRectangle.Left)).RoundStd();
            int height = (int)(restInPercent * (ownBoundingRectangle.Top - ownBoundingRectangle.Bottom)).RoundStd();

            var graphicalView = schDocument.GetGraphicalView();
            var virtualRect = graphicalView.GetState_VirtualRect();
            // The graphical view is released right after its virtual rectangle is read.
            ComObjectReleaser.ReleaseComObject(graphicalView);

            var zoomRectangle = GeometryUtils.MyRectToCoordRect(virtualRect);
            // When the target already lies inside the current view, and that view is no larger
            // than the computed width and height, the current view is kept as the zoom rectangle.
            if (GeometryUtils.RectEnclosedInRect(zoomRect, zoomRectangle) &&
                virtualRect.Width <= width && virtualRect.Height <= height)
            {
                zoomRect = zoomRectangle;
                return;
            }

            // Otherwise the target is shifted by a tenth of the computed size; a width of 2000
            // moves it by 200.
            int offsetX = width / 10;
            int offsetY = height / 10;
            zoomRect.Top += offsetY;
            zoomRect.Bottom += offsetY;
            zoomRect.Left += offsetX;
            zoomRect.Right += offsetX;

            // The shifted rectangle is then clipped to stay inside the document's own bounds.
            GeometryUtils.ClipZoomRectangleKeepInBoundary(ref zoomRect, ownBoundingRectangle, width, height);
        }
    }
}
