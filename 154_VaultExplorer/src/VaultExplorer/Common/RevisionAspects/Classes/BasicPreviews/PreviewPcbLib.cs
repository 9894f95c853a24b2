/*
 * Shows one footprint from a PCB library in a component painter form created from the global PCB
 * server. The form is created lazily. When a selection manager was given, that first creation also
 * registers a notifier with the server's model editor and a listener with the selection manager
 * under this preview's Id, so pin selections travel in both directions. UpdateView exports the
 * named component to the painter and ClearView exports an empty one. Dispose unregisters both
 * listeners before the base class disposes.
 */
using RT_PCB;
using DXP;

using RT_ClientServerInterface;
using RT_IntegratedLibrary;
using System;
using VaultExplorer.Common.RevisionAspects.Classes.Args;

namespace VaultExplorer.Common.RevisionAspects.Classes.BasicPreviews
{
    public class PreviewPcbLib : PreviewBaseClass
    {
        protected override string PreviewName
        {
            get { return "footprint"; }
        }

        private IExternalForm painterForm = null;
        private IPCB_ComponentPainterView PainterView
        {
            get
            {
                return painterForm as IPCB_ComponentPainterView;
            }
        }

        /// <summary>
        /// Listener wiring happens only when the form is first created, so a selection manager has
        /// to be supplied at construction to take effect.
        /// </summary>
        protected override IExternalForm CurrentExternalForm
        {
            get
            {
                if (Server != null && painterForm == null)
                {
                    painterForm = IPCB_ServerInterfaceHelper.CreateComponentPainter(Server) as IExternalForm;
                    if(painterForm != null && SelectionManager != null)
                    {
                        ModelEditorSelectionNotifier notifier = new ModelEditorSelectionNotifier(SelectionManager, Id);
                        this.ModelEditor?.RegisterListener(painterForm, notifier);

                        selectionListener = new ModelEditorSelectionListener();
                        selectionListener.ModelPinSelectionChanged += ModelPinSelectionChanged;
                        SelectionManager.RegisterSelectionListener(selectionListener, Id);
                    }
                }

                return painterForm;
            }
        }

        private ModelEditorSelectionListener selectionListener;

        /// <summary>
        /// Any earlier highlight is cleared with an empty pin string first. Null args or an empty
        /// selection therefore leave no pins shown as selected.
        /// </summary>
        private void ModelPinSelectionChanged(object sender, PinSelectionChangedArgs e)
        {
            this.ModelEditor?.ShowPinsAsSelected(this.CurrentExternalForm, string.Empty);

            if(e != null && !string.IsNullOrEmpty(e.SelectedPins))
            {
                this.ModelEditor?.ShowPinsAsSelected(this.CurrentExternalForm, e.SelectedPins);
            }
        }

        private IPCB_ServerInterface Server
        {
            get
            {
                return global::PCB.GlobalVars.PCBServer;
            }
        }
        private IHighlightedModelEditor ModelEditor
        {
            get
            {
                return this.Server as IHighlightedModelEditor;
            }
        }
        public PreviewPcbLib(string serverName, IModelEditorSelectionManager selectionManager) : base(serverName, selectionManager)
        {
        }

        public override void UpdateView(string modelPath, string componentName)
        {
            base.UpdateView(modelPath, componentName);

            if (!InitialiseExternalFormComponent())
            {
                return;
            }

            ClearView();

            // A blank component name falls back to the file name without extension, so
            // "Parts\R0603.PcbLib" gives "R0603".
            var name = string.IsNullOrWhiteSpace(componentName) ? System.IO.Path.GetFileNameWithoutExtension(modelPath) : componentName;
            base.UpdateView(modelPath, name);

            // Boxed into a local object because the export takes the painter by ref.
            var painterView = (object)PainterView;
            // Uses ComponentName and ModelPath as stored by the base call just above.
            Server.PcbApi_Export_ToPainter(ref painterView, this.ComponentName, this.ModelPath);

            CurrentExternalComponent.SetExternalForm(CurrentExternalForm);
        }

        public override void ClearView()
        {
            try
            {
                if (Server == null || CurrentExternalComponent == null)
                {
                    return;
                }

                object painterView = PainterView;
                // Exporting an empty name and path leaves the painter empty. Errors are logged at
                // debug level and swallowed.
                Server.PcbApi_Export_ToPainter(ref painterView, "", "");
                CurrentExternalComponent.SetExternalForm(CurrentExternalForm);
            }
            catch (Exception ex)
            {
                Managers.Logger.Debug(ex);
            }
        }

        public override void Dispose()
        {
            // Registering a null listener for the form removes the notifier attached when the form
            // was created.
            if(this.painterForm != null)
            {
                this.ModelEditor?.RegisterListener(this.painterForm, null);
            }

            if(this.selectionListener != null)
            {
                this.SelectionManager?.UnregisterSelectionListener(this.selectionListener);
                this.selectionListener.ModelPinSelectionChanged -= ModelPinSelectionChanged;
            }
            
            base.Dispose();
        }

    }
}
