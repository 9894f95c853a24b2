/*
 * Creates WPF user controls by panel id: options pages for a server module and document views for
 * a server document.
 */
using System.Windows.Controls;
using RT_ClientServerInterface;
using RT_MBA;

namespace MultiBoardAssembly.DocumentPanel.Services
{
    public interface IMultiBoardViewFactoryService
    {
        UserControl GetOptionsPageView(string optionsPanelId, IMBA_ServerModule serverModule);

        UserControl GetDocumentViewByPanelId(string paneldId, IServerDocument document);
    }
}
