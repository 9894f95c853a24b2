using System;
using System.Windows.Forms;
using DXP;
using RT_ClientServerInterface;
using RT_IntegratedLibrary;
using VaultExplorer.Common.RevisionAspects.Classes.Args;

namespace VaultExplorer.Common.RevisionAspects.Classes.BasicPreviews
{
    /// <summary>
    /// A preview painted by a host server's painter form (an external form), shown in the preview's control
    /// through an external form component; pin selections go through the selection manager under the preview's id.
    /// </summary>
    public abstract class PreviewBaseClass : IPreview, IDisposable
    {
        protected PreviewBaseClass(string serverName, IModelEditorSelectionManager selectionManager)
        {
            ServerName = serverName;
            SelectionManager = selectionManager;
            ParentUserControl = new UserControl { Dock = DockStyle.Fill };
            LabelNostStarted = new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter };
            ParentUserControl.Controls.Add(LabelNostStarted);
            ParentUserControl.Padding = new Padding(1);
            ParentUserControl.Paint += (sender, e) =>
            {
                if (DrawBorder)
                {
                    ControlPaint.DrawBorder(e.Graphics, ParentUserControl.ClientRectangle, System.Drawing.SystemColors.ControlDark, ButtonBorderStyle.Solid);
                }
            };
        }

        /// <summary>Whether the control draws a one-pixel border around the painter.</summary>
        protected bool DrawBorder { get; set; } = true;

        /// <summary>The painter form as a schematic component painter (null for other painters).</summary>
        protected Rt_Schematic.IComponentPainterView ComponentPainterView => CurrentExternalForm as Rt_Schematic.IComponentPainterView;

        /// <summary>Shown in the control until the painter is there.</summary>
        protected Label LabelNostStarted { get; }

        public string ServerName { get; }

        public string ModelPath { get; private set; }

        public string ComponentName { get; private set; }

        /// <summary>The control the painter form is shown in.</summary>
        public UserControl ParentUserControl { get; }

        /// <summary>Tells the preview's painter apart from the others at the selection manager.</summary>
        protected string Id { get; } = Guid.NewGuid().ToString("B");

        protected IModelEditorSelectionManager SelectionManager { get; }

        protected ExternalFormComponent CurrentExternalComponent { get; set; }

        /// <summary>What the preview shows ("footprint", "symbol", ...).</summary>
        protected abstract string PreviewName { get; }

        /// <summary>The server's painter form; null while the server is not there.</summary>
        protected abstract IExternalForm CurrentExternalForm { get; }

        /// <summary>Makes the external form component holding the painter form; false when there is no painter.</summary>
        protected virtual bool InitialiseExternalFormComponent()
        {
            if (CurrentExternalComponent == null)
            {
                var form = CurrentExternalForm;
                if (form == null)
                {
                    LabelNostStarted.Text = $"The {PreviewName} preview is not available.";
                    Managers.Logger.Debug($"No {PreviewName} painter: server {ServerName} is not available.");
                    return false;
                }
                CurrentExternalComponent = new ExternalFormComponent(ParentUserControl);
                CurrentExternalComponent.SetExternalForm(form);
            }
            LabelNostStarted.Visible = false;
            return true;
        }

        public virtual void UpdateView(string modelPath, string componentName = "")
        {
            ModelPath = modelPath;
            ComponentName = componentName;
        }

        public abstract void ClearView();

        public virtual UserControl GetControl() => ParentUserControl;

        public virtual void SetParameters(string args)
        {
        }

        public virtual void Dispose()
        {
            CurrentExternalComponent?.SetExternalForm(null);
            CurrentExternalComponent = null;
            ParentUserControl.Dispose();
        }
    }

    /// <summary>Passes a painter's pin selection on to the selection manager, under the preview's id.</summary>
    public sealed class ModelEditorSelectionNotifier : IModelEditorSelectionListener, Rt_Schematic.IComponentPinSelectionListener
    {
        private readonly IModelEditorSelectionManager manager;
        private readonly string id;

        public ModelEditorSelectionNotifier(IModelEditorSelectionManager manager, string id)
        {
            this.manager = manager;
            this.id = id;
        }

        public void PinSelectionChanged(string newSelectedPins)
        {
            manager.SetSelectedPins(id, newSelectedPins);
        }

        public void ComponentPinSelectionChanged(string argNewPinSelectionList) => PinSelectionChanged(argNewPinSelectionList);
    }

    /// <summary>Raises ModelPinSelectionChanged when the selection manager reports pins selected elsewhere.</summary>
    public sealed class ModelEditorSelectionListener : IModelEditorSelectionListener
    {
        public event EventHandler<PinSelectionChangedArgs> ModelPinSelectionChanged;

        public void PinSelectionChanged(string newSelectedPins)
        {
            ModelPinSelectionChanged?.Invoke(this, new PinSelectionChangedArgs { SelectedPins = newSelectedPins });
        }
    }
}
