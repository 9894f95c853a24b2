namespace Melnotro.VersionControl.Contracts.Interfaces.ViewModels
{
    /// <summary>
    /// Provides the property that a view model must exposed to tell if the ViewModel is focused or not.
    /// </summary>
    public interface IFocusableViewModel
    {
        /// <summary>
        /// Settable, so the view can push focus changes in and the view model can request focus.
        /// </summary>
        bool IsFocused { get; set; }
    }
}
