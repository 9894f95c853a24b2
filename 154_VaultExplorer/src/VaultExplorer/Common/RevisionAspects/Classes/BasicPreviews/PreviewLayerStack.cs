/*
 * Shows a PCB layer stackup file in a preview pane. The file is opened as a client server document
 * and handed to a layer stackup painter form, which is created on first use from the global PCB
 * server. UpdateView checks the server, the file and the hosting form component, releases the
 * previous document, then sets the new document to paint, refreshes the painter and reattaches the
 * form. ClearView blanks the painter and closes the previously opened document unless the client
 * is showing it.
 */
using RT_PCB;
using DXP;

using RT_ClientServerInterface;

using System;
using System.IO;
using VaultExplorer.Common.Managers;

namespace VaultExplorer.Common.RevisionAspects.Classes.BasicPreviews
{
    using PCB = RT_PCB;
    public class PreviewLayerStack : PreviewBaseClass
    {
        /// <summary>
        /// Form for painting layer stack
        /// </summary>
        private RT_ClientServerInterface.IExternalForm painterForm = null;

        /// <summary>
        /// IServerDocument for layer stackup document for preview by server
        /// </summary>
        private RT_ClientServerInterface.IServerDocument serverDocument;


        /// <summary>
        /// Created lazily on the first read once the PCB server exists, and returns null while
        /// there is no server. Later reads reuse the same form.
        /// </summary>
        protected override RT_ClientServerInterface.IExternalForm CurrentExternalForm
        {
            get
            {
                if (Server != null && painterForm == null)
                {
                    painterForm = PCB.IPCB_ServerInterfaceHelper.CreateLayerStackupPainter(Server) as IExternalForm;
                }

                return painterForm;
            }
        }

        /// <summary>
        /// Null until the painter form exists, or if that form does not implement the stackup
        /// painter view. UpdateView checks for null; ClearView relies on its catch block instead.
        /// </summary>
        private PCB.IPCB_LayerStackupDocumentPainterView PainterView
        {
            get
            {
                return painterForm as PCB.IPCB_LayerStackupDocumentPainterView;
            }
        }

        private PCB.IPCB_ServerInterface Server
        {
            get
            {
                return global::PCB.GlobalVars.PCBServer;
            }
        }

        protected override string PreviewName
        {
            get { return "layer stackup"; }
        }

        /// <summary>
        /// Prepeares class instance parameters
        /// </summary>
        /// <param name="serverName"></param>
        public PreviewLayerStack(string serverName) : base(serverName, null)
        {
        }

        /// <summary>
        /// Updates the view with input values
        /// </summary>
        /// <param name="modelPath"></param>
        /// <param name="componentName"></param>
        public override void UpdateView(string modelPath, string componentName)
        {
            base.UpdateView(modelPath, componentName);

            // Any failed check returns before ClearView, so whatever was painted before stays in
            // place.
            if (Server == null || !System.IO.File.Exists(modelPath) || !InitialiseExternalFormComponent())
            {
                return;
            }

            // Releases the earlier document first, so a server document opened by a previous call
            // is closed unless the client is showing it.
            ClearView();

            // The ModelPath read on the next lines comes from the base class after this call.
            base.UpdateView(modelPath, componentName);

            //open document for preview
            serverDocument = IClientHelper.OpenDocument(DXP.GlobalVars.Client,
                DXP.GlobalVars.Client.GetDocumentKindFromDocumentPath(ModelPath), ModelPath);

            // If the client cannot open the file, the view stays in the cleared state from the
            // step above.
            if (serverDocument != null)
            {

                var painterView = this.PainterView;
                if (painterView != null)
                {
                    //set document
                    painterView.SetState_DocumentToPaint(serverDocument);

                    //show the model
                    painterView.Refresh();

                    //travel form to component
                    CurrentExternalComponent.SetExternalForm(CurrentExternalForm);
                }
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public override void ClearView()
        {
            try
            {
                if (CurrentExternalComponent == null)
                {
                    return;
                }

                this.PainterView.SetState_DocumentToPaint(null);
                CurrentExternalComponent.SetExternalForm(CurrentExternalForm);

                // Only documents the client is not showing are closed, so a file also open in an
                // editor stays open. The field is nulled so a later ClearView does not close the
                // same document again.
                if (serverDocument != null)
                {
                    if (!serverDocument.GetIsShown())
                    {
                        DXP.GlobalVars.Client.CloseDocument(serverDocument);
                    }

                    serverDocument = null;
                }
            }
            catch (Exception ex)
            {
                Logger.Debug(ex);
            }
        }
    }
}
