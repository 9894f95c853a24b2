/*
 * Exposes the server view held by a panel control.
 */
using RT_ClientServerInterface;

namespace Melnotro.Edp.Search.Common.View
{
    public interface IServerViewPanelControl
    {
        IServerView ServerView { get; }
    }
}
