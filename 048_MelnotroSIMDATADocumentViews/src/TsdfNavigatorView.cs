/*
 * A WPF document view that also implements ISDFNavigatorViewInterface. Its constructor passes the
 * form, name, owner document and caption to the base, then registers the given notification
 * handler.
 */
using RT_ClientServerInterface;
using DXP;
using Melnotro.Dxp.Classes.Wpf;
using SDFInterfaces;

namespace Melnotro.SimData.DocumentViews
{
    public class TsdfNavigatorView : WpfDocumentView, ISDFNavigatorViewInterface
    {
        public TsdfNavigatorView(ServerPanelForm argFrm,
          string argViewName,
          IServerDocument argOwnerDocument,
          IServerViewNotificationHandler handle,
          string argCaption = null)
          : base(argFrm, argViewName, argOwnerDocument, argCaption) => this.RegisterServerViewNotificationHandler(handle);
    }
}
