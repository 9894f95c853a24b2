/*
 * Renders one pad or via template on an off-screen preview board, shown through a group view
 * hosted in WPF. The constructor builds the board, group and view from the server module, which
 * must be both an IPCB_ServerInterface and an IPCBServerModule, and binds the view to them.
 * UpdatePreview then replaces the board's contents with a primitive made from the template and
 * zooms the view onto it.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using Melnotro.Dxp.Classes.Wpf;
using static Base.PcbDotNetHelpers;
using DevExpress.Mvvm.Native;
using GraphicalInterface;
using PCBInterfaces;
using RT_ClientServerInterface;
using RT_PCB;

namespace Melnotro.PCB.Common.DocumentViews
{
    public class PcbPadViaTemplatePreview : IDisposable
    {
        private readonly IPCB_Board2 previewBoard;
        private readonly IPCB_Group2 previewGroup;
        private readonly IPanelGroupView panelGroupView;
        private readonly WpfExternalFormHolder wpfHolder;
        private readonly IPCB_PadViaLibraryManager libraryManager;
        private readonly IPCB_ServerInterface server;

        public UIElement PreviewElement => wpfHolder.Element;

        public PcbPadViaTemplatePreview(IServerModule server, IPCBGraphicalViewInterface graphicalInterface)
        {
            if (server == null)
            {
                throw new ArgumentNullException("server object can not be null.");
            }

            if (graphicalInterface == null)
            {
                throw new ArgumentNullException("graphicalInterface object can not be null.");
            }

            // A server that is not an IPCB_ServerInterface becomes null here and is rejected the
            // same way as a null argument.
            this.server = server is IPCB_ServerInterface ? server as IPCB_ServerInterface : null;
            if (this.server == null)
            {
                throw new ArgumentNullException("server object can not be null.");
            }

            previewBoard = Factory.CreateBoard() as IPCB_Board2;
            // Both the group view and the library manager come from IPCBServerModule; if the
            // server does not implement it, they are null and the checks below throw.
            panelGroupView = (server as IPCBServerModule)?.CreateGroupView();
            previewGroup = Factory.CreateGroup() as IPCB_Group2;
            libraryManager = (server as IPCBServerModule)?.GetPadViaLibraryManager();
            if (panelGroupView == null)
            {
                throw new ArgumentNullException("panelGroupView object can not be null.");
            }

            if (libraryManager == null)
            {
                throw new ArgumentNullException("libraryManager object can not be null.");
            }

            // The WinForms panel, with a 5-pixel margin, fills its host, and the group view is
            // attached to it as an external form.
            wpfHolder = new WpfExternalFormHolder(new Panel
            {
                Margin = new Padding(5),
                Dock = DockStyle.Fill
            });

            wpfHolder.SetExternalForm(panelGroupView as IExternalForm);

            // Board, graphical interface and group are bound once here, so UpdatePreview only has
            // to swap the primitives they hold.
            panelGroupView.SetBoard(previewBoard);
            panelGroupView.SetState_GraphicalInterface((object)graphicalInterface);
            panelGroupView.SetState_Group(previewGroup);
        }

        public void UpdatePreview(IPCB_PadViaTemplate template)
        {
            // A null template leaves the current preview unchanged.
            if (template == null)
            {
                return;
            }

            // The need-update flag is saved and cleared, and updates stay locked while the preview
            // is rebuilt; the finally block restores the flag and unlocks, even if creating the
            // primitive throws.
            var needUpdate = libraryManager.GetNeedUpdate();
            libraryManager.SetNeedUpdate(false);
            libraryManager.LockUpdates();
            try
            {
                // Clearing both registrations first means each call shows only the newly created
                // primitive.
                previewBoard.CancelAllPrimitiveRegistrations();
                previewGroup.CancelAllPrimitiveRegistrations();

                var primitive = template.CreatePrimitive();
                if (primitive != null)
                {
                    primitive.SetState_Board(previewBoard);
                    previewBoard.SetState_XSizeYSize();
                    // Half the board extent on each axis; for example, with minimum X 0 and
                    // maximum X 10000, the X location is 5000.
                    var xlocation = (previewBoard.BoardMaximumX() - previewBoard.BoardMinimumX()) / 2;
                    var yLocation = (previewBoard.BoardMaximumY() - previewBoard.BoardMinimumY()) / 2;
                    switch (primitive.GetState_ObjectID())
                    {
                        case TObjectId.ePadObject:
                            SetLocation(primitive as IPCB_Pad, xlocation, yLocation);
                            break;
                        case TObjectId.eViaObject:
                            SetLocation(primitive as IPCB_Via, xlocation, yLocation);
                            break;
                        // Any other object kind returns without registering, zooming or
                        // repainting, leaving the board cleared; the finally block still runs.
                        default:
                            return;
                    }

                    // Registering with the group as well as the board lets the zoom below frame
                    // the primitive.
                    previewBoard.RegisterWithPrimaryWarehouse(primitive);
                    previewGroup.RegisterWithGroupWarehouse(primitive);

                    panelGroupView.SetState_ZoomOnGroup(previewGroup);
                    // Only the primitive's own layer is made visible.
                    var layerSet = server.LayerSet().Factory(primitive.GetState_V7Layer());

                    panelGroupView.SetState_VisibleLayers(layerSet);
                }

                // Repaints even when the template produced no primitive, so the emptied board is
                // shown.
                panelGroupView.Invalidate();
            }
            finally
            {
                libraryManager.SetNeedUpdate(needUpdate);
                libraryManager.UnlockUpdates();
            }
        }

        public void Invalidate()
        {
            panelGroupView.Invalidate();
        }

        private void SetLocation(IPCB_Pad pad, int xlocation, int ylocation)
        {
            pad.SetState_XLocation(xlocation);
            pad.SetState_YLocation(ylocation);
        }

        private void SetLocation(IPCB_Via via, int xlocation, int ylocation)
        {
            via.SetState_XLocation(xlocation);
            via.SetState_YLocation(ylocation);
        }

        public void Dispose()
        {
            // Disposes only the WPF holder that hosts the view.
            wpfHolder?.Dispose();
        }
    }
}
