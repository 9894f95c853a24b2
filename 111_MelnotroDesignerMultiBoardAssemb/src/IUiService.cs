/*
 * User interface service that is set up by Initialize, shows exception messages and receives host
 * notifications.
 */
using RT_ClientServerInterface;

namespace Melnotro.Designer.MultiBoardAssembly.Contracts
    {
    public interface IUiService
        {
        void Initialize();
        void ShowExceptionMessage(string message);
        void PropagateDxpNotification(ITypedNotification notification);
        }
    }
