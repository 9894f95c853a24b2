using System;
using System.Windows;
using DXP;
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels;
using RT_ClientServerInterface;

// The panels' XAML views are not in the code base: each is a plain panel bound to its view model.
namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Views
{
    /// <summary>The board configuration (view configuration) panel.</summary>
    public class BoardConfigurationPanel : PcbCommonPanelBase
    {
        public BoardConfigurationPanel(BoardConfigurationViewModel viewModel)
        {
            DataContext = viewModel;
        }
    }

    /// <summary>Dialog editing one mechanical layer or layer pair (its view model is the DataContext).</summary>
    public class LayerEditorDialog : Window
    {
        public LayerEditorDialog()
        {
            Title = string.Empty;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }
    }
}

namespace Melnotro.PCB.Common.DocumentViews.Views
{
    /// <summary>
    /// The pad/via template library panel of a PCB document. The host sends it the document's
    /// notifications; it owns nothing that needs disposing beyond its content.
    /// </summary>
    public class PCBPadViaTemplatesPanel : PcbCommonPanelBase, IServerViewNotificationHandler, IDisposable
    {
        public PCBPadViaTemplatesPanel(ServerDocumentReference documentReference, IServerModule server)
        {
            DocumentReference = documentReference;
            Server = server;
        }

        public ServerDocumentReference DocumentReference { get; }

        public IServerModule Server { get; }

        public void ReceiveNotification(INotification notification)
        {
        }

        public void Dispose()
        {
            Content = null;
        }
    }
}
