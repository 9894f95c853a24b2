/*
 * Shows one schematic library symbol in a component painter form, with one bottom tab per
 * component part. The form is hosted in placeholderControl, which sits inside a padded wrapper.
 * When there is more than one tab, the wrapper is placed on the selected tab page; otherwise it
 * replaces the parent's content directly. UpdateView initialises the form component and the tab
 * control, reads the part count by loading the component from the library, rebuilds the tabs and
 * paints part 1. Selecting a tab repaints with that tab's 1-based part number. When created with a
 * selection manager, the painter and the manager exchange pin selections under this preview's Id.
 */
using Rt_Schematic;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VaultExplorer.Common.Entities.SDK;
using VaultExplorer.Common.RevisionAspects.Utils;
using VaultExplorer.Common.Utils;
using VaultExplorer.Common.EventArguments;
using RT_ClientServerInterface;
using RT_IntegratedLibrary;
using VaultExplorer.Common.Managers;
using VaultExplorer.Common.RevisionAspects.Classes.Args;

namespace VaultExplorer.Common.RevisionAspects.Classes.BasicPreviews
{
    public class PreviewSchLib : PreviewBaseClass
    {
        /// <summary>
        /// Host for the external form component; the painter is drawn inside it.
        /// </summary>
        private UserControl placeholderControl = new UserControl();
        /// <summary>
        /// Wrapper with one-pixel padding around placeholderControl. It is moved between the parent
        /// and the selected tab page.
        /// </summary>
        private UserControl placeholderControlWithBorder = new UserControl();
        private TabControl tabControl;

        protected override string PreviewName
        {
            get { return "symbol"; }
        }

        private ISch_ServerInterface Server
        {
            get
            {
                return Utils.Helpers.SchServer;
            }
        }

        private IExternalForm currentExternalForm;
        protected override IExternalForm CurrentExternalForm
        {
            get
            {
                // Listeners are registered only on the first successful creation and only when a
                // selection manager was supplied at construction.
                if (currentExternalForm == null && Server != null)
                {
                    componentPainter = ISch_ServerInterfaceHelper.CreateComponentPainter(Server);
                    currentExternalForm = componentPainter as RT_ClientServerInterface.IExternalForm;
                    if (componentPainter != null && currentExternalForm != null && SelectionManager != null)
                    {
                        ModelEditorSelectionNotifier notifier = new ModelEditorSelectionNotifier(SelectionManager, Id);
                        componentPainter.RegisterListener(notifier);

                        selectionListener = new ModelEditorSelectionListener();
                        selectionListener.ModelPinSelectionChanged += ModelPinSelectionChanged;
                        SelectionManager.RegisterSelectionListener(selectionListener, Id);
                    }
                }
                return currentExternalForm;
            }
        }

        private IComponentPainterView componentPainter;
        private ModelEditorSelectionListener selectionListener;

        /// <summary>
        /// Null when there is no server or the component could not be loaded; no tabs are added
        /// then.
        /// </summary>
        private int? partCount;

        public PreviewSchLib(string serverName, IModelEditorSelectionManager selectionManager) : base(serverName, selectionManager)
        {
            DrawBorder = false;
        }

        private void ModelPinSelectionChanged(object sender, PinSelectionChangedArgs e)
        {
            // Null args or null pins send an empty string, which clears the highlight.
            this.componentPainter?.ShowPinsAsSelected(e?.SelectedPins ?? string.Empty);
        }

        /// <summary>
        /// Prepares all things for UI
        /// </summary>
        private void InitializeTabControl()
        {
            this.ParentUserControl.SuspendLayout();

            // The tab control is built once. Later calls only make sure it is attached to the
            // parent.
            if (this.tabControl == null)
            {
                placeholderControl.Dock = DockStyle.Fill;

                placeholderControlWithBorder.Padding = new Padding(1);
                placeholderControlWithBorder.Controls.Add(placeholderControl);
                placeholderControlWithBorder.Dock = DockStyle.Fill;


                tabControl = new TabControl();
                tabControl.BackColor = System.Drawing.SystemColors.Control;
                tabControl.Cursor = System.Windows.Forms.Cursors.Arrow;
                tabControl.Dock = DockStyle.Fill;
                tabControl.Alignment = TabAlignment.Bottom;
                tabControl.Location = new System.Drawing.Point(11, 74);
                tabControl.Margin = new Padding(11, 5, 11, 5);
                tabControl.Padding = new System.Drawing.Point(0, 0);
                tabControl.Name = "tabControl";
                tabControl.TabIndex = 6;

                // Tab selection drives the part switching in TabControlSelectedPageChanged.
                tabControl.Selected += TabControlSelectedPageChanged;
            }

            // Attaches only if the tab control is not already a child, so repeated initialisation
            // does not clear the parent.
            AttachControlToParent(tabControl);
            this.ParentUserControl.ResumeLayout();
        }

        /// <summary>
        /// Forms component
        /// </summary>
        protected override bool InitialiseExternalFormComponent()
        {
            // Overrides the base so the form component is built on placeholderControl rather than
            // on the parent control. It returns false when no form can be created; exceptions are
            // logged and also give false.
            var result = false;

            try
            {
                if(CurrentExternalComponent == null)
                {
                    if (CurrentExternalForm == null)
                    {
                        return false;
                    }

                    CurrentExternalComponent = new DXP.ExternalFormComponent(this.placeholderControl);
                    CurrentExternalComponent.SetExternalForm(CurrentExternalForm);
                }

                this.LabelNostStarted.Visible = false;
                result = true;

            }
            catch (Exception ex)
            {
                Logger.Debug(ex);
            }

            // The tab control is prepared only after the form component is ready.
            if (result)
            {
                InitializeTabControl();
            }

            return result;
        }

        private void TabControlSelectedPageChanged(object sender, TabControlEventArgs e)
        {
            if (e.TabPage != null)
            {
                // Tab indexes start at 0 and part numbers at 1, so the second tab paints part 2.
                InternalUpdateView(ComponentName, ModelPath, e.TabPageIndex + 1);
            }
        }

        /// <summary>
        /// Updates the view with input values
        /// </summary>
        /// <param name="modelPath"></param>
        /// <param name="componentName"></param>
        public override void UpdateView(string modelPath, string componentName)
        {
            //check name
            var name = string.IsNullOrWhiteSpace(componentName) ? System.IO.Path.GetFileNameWithoutExtension(modelPath) : componentName;

            // On failure the base still records the path, but with an empty component name.
            if (!InitialiseExternalFormComponent())
            {
                base.UpdateView(modelPath, "");

                return;
            }

            base.UpdateView(modelPath, name);

            // The order matters: the part count builds the tabs, and InternalUpdateView then
            // decides from the tab count where the wrapper goes before painting part 1.
            this.partCount = GetComponentPartsCount();
            FillComponentParts(this.partCount);
            InternalUpdateView(this.ComponentName, this.ModelPath, 1);
        }
        private void InternalUpdateView(string componentName, string modelPath, int i)
        {
            ParentUserControl.SuspendLayout();

            // With more than one tab, adding the wrapper to the selected page removes it from its
            // previous parent, because a WinForms control has only one parent.
            if (tabControl.TabCount > 1 && tabControl.SelectedTab != null)
            {
                AttachControlToParent(tabControl);
                tabControl.SelectedTab.Controls.Add(placeholderControlWithBorder);
            }
            else
            {
                // With one tab or none, forceReset clears the parent even if the wrapper is
                // already there, which removes the tab control from view.
                AttachControlToParent(placeholderControlWithBorder, true);
            }

            placeholderControl.Dock = DockStyle.Fill;

            InternalSetComponent(componentName, modelPath, i);
            ParentUserControl.ResumeLayout();
        }

        private void InternalSetComponent(string componentName, string modelPath, int i)
        {
            //show the model
            this.ComponentPainterView.SetComponent(componentName, modelPath, i, false);

            //add component to control
            CurrentExternalComponent.SetExternalForm(CurrentExternalForm);
        }

        private void AttachControlToParent(Control control, bool forceReset = false)
        {
            // The non-short-circuit '|' evaluates both operands. The parent's children are all
            // replaced whenever the control is missing or a reset is forced.
            if (!ParentUserControl.Controls.Contains(control) | forceReset)
            {
                ParentUserControl.Controls.Clear();
                ParentUserControl.Controls.Add(control);
            }
        }

        /// <summary>
        /// Getting the parts from the server
        /// </summary>
        /// <returns></returns>
        private int? GetComponentPartsCount()
        {
            int? result = null;

            var server = Server;
            // The component is loaded only to read its part count and is destroyed in the finally
            // block, even if reading the count throws.
            var schComponent = server == null ? null : ISch_ServerInterfaceHelper.LoadComponentFromLibrary(server, ComponentName, ModelPath);
            try
            {
                result = schComponent?.GetState_PartCountNoPart0();
            }
            finally
            {
                object schObject = schComponent;
                Server?.DestroySchObject(ref schObject);
            }

            return result;
        }

        /// <summary>
        /// Fills tabs for component parts
        /// </summary>
        /// <param name="partCount">amount of parts</param>
        private void FillComponentParts(int? partCount)
        {
            if (tabControl == null)
            {
                return;
            }

            tabControl.SuspendLayout();
            // Existing tabs are removed first, so a component with fewer parts does not keep stale
            // tabs.
            SafeClearTabPages();

            if (partCount != null)
            {
                try
                {
                    for (int i = 0; i < partCount; i++)
                    {
                        var page = new TabPage();
                        // Tab names come from Utils.Helpers.IndexToLetter, and the tab text wraps
                        // the name as " Part <name> ".
                        page.Name = Utils.Helpers.IndexToLetter(i);
                        page.Text = $" Part {page.Name} ";

                        tabControl.TabPages.Add(page);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Trace("PreviewSchLib.FillComponentParts failed for current component: '" + ComponentName + "' and model path: '" + ModelPath + "'");
                    Logger.Debug(ex);
                }
            }

            tabControl.ResumeLayout(true);

            // Visibility and selection change only when there are several tabs. UpdateView paints
            // part 1 after this either way.
            if (tabControl.TabPages.Count > 1)
            {
                tabControl.Visible = tabControl.TabPages.Count > 1;
                tabControl.SelectedIndex = 0;
            }
        }

        private void SafeClearTabPages()
        {
            // The handler is detached while pages are removed, so selection changes during the
            // clear do not repaint. It is reattached in finally even if the clear throws.
            tabControl.Selected -= TabControlSelectedPageChanged;
            try
            {
                this.tabControl.TabPages.Clear();
            }
            catch (Exception ex)
            {
                Logger.Trace("Clear tab pages failed for current component: '" + ComponentName + "' and model path: '" + ModelPath + "'");
                Logger.Debug(ex.ToString());
            }
            finally
            {
                tabControl.Selected += TabControlSelectedPageChanged;
            }
        }

        public override void Dispose()
        {
            // Registering a null listener removes the notifier attached when the painter was
            // created.
            componentPainter?.RegisterListener(null);

            if(selectionListener != null)
            {
                SelectionManager?.UnregisterSelectionListener(selectionListener);
                selectionListener.ModelPinSelectionChanged -= ModelPinSelectionChanged;
            }

            base.Dispose();

            // The placeholders are disposed after the base class has disposed, skipping any
            // already disposed or disposing.
            if (placeholderControl != null && !placeholderControl.IsDisposed && !placeholderControl.Disposing)
            {
                placeholderControl.Dispose();
            }

            if (placeholderControlWithBorder != null && !placeholderControlWithBorder.IsDisposed && !placeholderControlWithBorder.Disposing)
            {
                placeholderControlWithBorder.Dispose();
            }
        }

        public override void ClearView()
        {
            if (CurrentExternalComponent != null)
            {
                // An empty name and path with part 1 leaves the painter blank; this does nothing
                // before the form component exists.
                InternalSetComponent("", "", 1);
            }
        }
    }
}
