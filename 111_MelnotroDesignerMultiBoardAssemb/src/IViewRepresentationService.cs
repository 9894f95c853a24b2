/*
 * Sets up views: registers panels by id and title, tells whether a document is an MBA document or
 * a view allows multi-document selection, receives host notifications and builds options pages.
 */
using RT_ClientServerInterface;
using RT_MBA;

namespace Melnotro.Designer.MultiBoardAssembly.Contracts
    {
    public interface IViewRepresentationService
        {
        void Initialize();
        void PropagateDxpNotification(ITypedNotification notification);
        bool IsMbaDocument(IServerDocument document);
        bool SupportsMultiDocumentSelection(IView view);
        void RegisterViewPanel(string panelId, string title);

        IOptionsPage CreateOptionsPage(string optionsPage, IMBA_ServerModule serverModule);
        }
    }
