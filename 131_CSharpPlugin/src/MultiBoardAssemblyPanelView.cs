/*
 * Panel view that hosts a MultiBoardAssemblyPanelForm for one server document and tracks whether
 * its host window exists. ParentWindowCreated and ParentWindowDestroyed set panelCreated after the
 * base handlers run, and Visible reports that flag rather than on-screen state.
 */
using System;
using DXP;
using RT_ClientServerInterface;

namespace CSharpPlugin
{
    public class MultiBoardAssemblyPanelView : ServerDocumentPanelView, IDisposable
    {
        public const string ConfigurationPanelId = "MultiBoardAssemblyConfigurationView";
        public const string TreePanelId = "MultiBoardAssemblyPanelView";

        private readonly MultiBoardAssemblyPanelForm _panelForm;

        private bool panelCreated;

        public MultiBoardAssemblyPanelView(MultiBoardAssemblyPanelForm panelForm, String panelId, IServerDocument document) : base(panelForm, panelId, document)
        {
            _panelForm = panelForm;
            PanelId = panelId;
        }

        public string PanelId { get; }

        public bool Visible => panelCreated;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The link to the owning document is cleared before base disposal, and only on the
                // disposing path.
                OwnerDocument = null;
            }

            base.Dispose(disposing);
        }

        public override void ParentWindowCreated()
        {
            base.ParentWindowCreated();

            panelCreated = true;
        }
        
        public override void ParentWindowDestroyed()
        {
            base.ParentWindowDestroyed();

            panelCreated = false;
        }

        /// <summary>
        /// Release has no body and does nothing.
        /// </summary>
        public void Release()
        {
            
        }
    }
}
