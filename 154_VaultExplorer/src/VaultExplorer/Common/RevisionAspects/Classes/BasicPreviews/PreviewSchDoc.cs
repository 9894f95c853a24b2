/*
 * Shows a schematic document in a document painter form created lazily from the schematic server.
 * UpdateView needs the server, an existing file and the hosted form component. It clears the
 * previous document, opens the file in the client, looks up the schematic document by path, then
 * paints it and reattaches the form. ClearView blanks the painter and closes the opened client
 * document unless the client is showing it.
 */
using Rt_Schematic;
using RT_ClientServerInterface;
using System;
using System.Windows.Forms;
using DXP;
using VaultExplorer.Common.Managers;
using VaultExplorer.Common.RevisionAspects.Utils;
using System.IO;

namespace VaultExplorer.Common.RevisionAspects.Classes.BasicPreviews
{
    /// <summary>
    /// Preview for schematic document (sch document)
    /// </summary>
    public class PreviewSchDoc : PreviewBaseClass
    {
        /// <summary>
        /// IServerDocument for sch document for preview by server
        /// </summary>
        private RT_ClientServerInterface.IServerDocument serverDocument;

        /// <summary>
        /// ISch_Document for update controls by server
        /// </summary>
        private ISch_Document schDocument;

        /// <summary>
        /// Null if the form does not implement the document painter view.
        /// </summary>
        protected IDocumentPainterView DocumentPainterView
        {
            get { return CurrentExternalForm as IDocumentPainterView; }
        }

        protected override string PreviewName
        {
            get { return "schematic"; }
        }

        /// <summary>
        /// Sch server interface
        /// </summary>
        private ISch_ServerInterface Server
        {
            get
            {
                return Helpers.SchServer;
            }
        }

        private IExternalForm externalFormPainter;

        /// <summary>
        /// The creation is tried again on every read until a form is returned. Unlike the other
        /// painter properties, it does not check for a null server first.
        /// </summary>
        protected override IExternalForm CurrentExternalForm
        {
            get
            {
                if(externalFormPainter == null)
                {
                    externalFormPainter = ISch_ServerInterfaceHelper.CreateDocumentPainter(Server) as IExternalForm;
                }
                
                return externalFormPainter;
            }
        }

        /// <summary>
        /// Prepares class instance parameters
        /// </summary>
        /// <param name="serverName"></param>
        public PreviewSchDoc(string serverName) : base(serverName, null)
        {
        }

        /// <summary>
        /// Updates the view with input values
        /// </summary>
        /// <param name="modelPath"></param>
        /// <param name="componentName"></param>
        public override void UpdateView(string modelPath, string componentName)
        {
            // Unlike the layer stack preview, the base values are updated only after all checks
            // pass.
            if (Server == null || !System.IO.File.Exists(modelPath) || !InitialiseExternalFormComponent())
            {
                return;
            }

            base.UpdateView(modelPath, componentName);

            // Closes the previously opened document before the new one is opened.
            this.ClearView();

            serverDocument = IClientHelper.OpenDocument(DXP.GlobalVars.Client,
                DXP.GlobalVars.Client.GetDocumentKindFromDocumentPath(modelPath), modelPath);
            // Both lookups must succeed. The client document keeps the file open, and the
            // schematic document is the one that gets painted.
            schDocument = ISch_ServerInterfaceHelper.GetSchDocumentByPath(Server, modelPath);

            if (serverDocument != null && schDocument != null)
            {
                var painterView = this.DocumentPainterView;
                //set document
                painterView.SetState_DocumentToPaint(schDocument);

                painterView.Refresh();

                //travel form to component
                CurrentExternalComponent.SetExternalForm(CurrentExternalForm);
            }
            else
            {
                // If either lookup fails, this clears again, which closes a client document that
                // was just opened unless the client shows it.
                ClearView();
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

                DocumentPainterView.SetState_DocumentToPaint(null);
                CurrentExternalComponent.SetExternalForm(CurrentExternalForm);

                // Only documents not shown in the client are closed. Nulling the field keeps a
                // later call from closing the same document twice.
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
