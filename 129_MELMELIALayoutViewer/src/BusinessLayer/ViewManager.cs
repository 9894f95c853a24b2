using System;
using System.Threading.Tasks;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    /// <summary>
    /// Applies view changes to the renderer of the board; the rotation changes return the command
    /// that undoes them.
    /// </summary>
    [Lifetime(Lifetime.LifetimeScope, LifetimeScope.MatchingScope)]
    class ViewManager : IViewManager
    {
        public ViewManager(IRenderer renderer, IBoundsService boundsService)
        {
            m_renderer = renderer;
            m_boundsService = boundsService;
        }

        public RenderView CaptureView() => new RenderView(m_renderer.Zoom, m_renderer.Offset);

        public void UpdateView(RenderView view) => m_renderer.UpdateView(view);

        /// <summary>The offset is kept, so the board point at the screen centre stays there.</summary>
        public void UpdateZoom(float zoom) => m_renderer.UpdateView(new RenderView(zoom, m_renderer.Offset));

        public void GoToHomeView() => m_renderer.ZoomToHomeBounds();

        public void ZoomToSelection() => m_renderer.FindRectangleF(m_boundsService.GetSelectionBounds());

        public void SetBottomView(bool bottomViewEnabled) => m_renderer.IsBottomView = bottomViewEnabled;

        public async Task UpdateRotation(Direction direction)
        {
            m_renderer.Rotation.SetDirection(direction);
            await ApplyRotationAsync();
        }

        public Task<CommandRotate> RotateClockwiseAsync() => RotateAsync(r => r.RotateClockwise());

        public Task<CommandRotate> RotateAntiClockwiseAsync() => RotateAsync(r => r.RotateAnticlockwise());

        public Task<CommandRotate> Rotate180Async() => RotateAsync(r => r.Rotate180());

        public Task<CommandRotate> ResetRotationAsync() => RotateAsync(r => r.Reset());

        private async Task<CommandRotate> RotateAsync(Action<Rotation> rotate)
        {
            Direction oldDirection = m_renderer.Rotation.Direction;
            rotate(m_renderer.Rotation);
            await ApplyRotationAsync();
            return new CommandRotate(this, oldDirection, m_renderer.Rotation.Direction);
        }

        /// <summary>Component text is turned to stay upright and the tile buffers are rebuilt for the new angle.</summary>
        private async Task ApplyRotationAsync()
        {
            m_renderer.RotateComponentText();
            await m_renderer.ReinitialiseBuffersAsync();
        }

        private readonly IRenderer m_renderer;
        private readonly IBoundsService m_boundsService;
    }
}
