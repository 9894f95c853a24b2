/*
 * Visibility handler that also reports whether notifications are suspended.
 */
using Melnotro.Dxp.Classes.Wpf;

namespace Melnotro.VersionControl.Contracts.Interfaces.Views
{
    public interface INotificationVisibilityHandler : IVisibilityHandler
    {
        bool IsSuspended { get; }
    }
}
