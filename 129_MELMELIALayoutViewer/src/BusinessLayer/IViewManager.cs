using System.Threading.Tasks;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    /// <summary>Changes what part of the board the renderer shows: zoom, offset, rotation and side.</summary>
    internal interface IViewManager
    {
        RenderView CaptureView();
        void UpdateView(RenderView view);
        void UpdateZoom(float zoom);
        void GoToHomeView();
        void ZoomToSelection();
        void SetBottomView(bool bottomViewEnabled);
        Task UpdateRotation(Direction direction);
        Task<CommandRotate> RotateClockwiseAsync();
        Task<CommandRotate> RotateAntiClockwiseAsync();
        Task<CommandRotate> Rotate180Async();
        Task<CommandRotate> ResetRotationAsync();
    }
}
