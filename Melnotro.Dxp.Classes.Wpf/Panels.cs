namespace Melnotro.Dxp.Classes.Wpf
{
    /// <summary>
    /// Runs a panel's update action, as far as the panel's visibility allows.
    /// </summary>
    public interface IVisibilityHandler
    {
        /// <summary>Runs the panel's update now, or when the panel is shown next.</summary>
        void DoAction();

        /// <summary>Tells the handler the panel was shown or hidden.</summary>
        void VisibleChanged(bool value);
    }
}

namespace Melnotro.Dxp.Classes.Wpf
{
    /// <summary>
    /// A view model whose content a panel reloads, showing a busy state meanwhile.
    /// </summary>
    public interface IRefreshingViewModel
    {
        bool IsLoading { get; set; }

        void Refresh(bool forced = false);
    }
}
