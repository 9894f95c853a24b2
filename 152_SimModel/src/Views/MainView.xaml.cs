/*
 * Modal WPF editor window for a MainViewModel. The constructor binds the model and exposes
 * OkCommand, which runs Accept when the model's CanAcceptFunc allows it. Accept commits the model,
 * saves the window settings under the model's key and sets DialogResult, which closes the dialog.
 * Once the native window exists, saved size and position are applied from the registry, or else
 * defaults are used, and software-only rendering is switched on if a host option asks for it. Grid
 * handlers start editing cells on focus, toggle check boxes on a single click and restyle
 * parameter names.
 */
using System;
using System.CodeDom;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.Extensions;
using RT_ClientServerInterface;
using SimModel.Behaviors;
using SimModel.Converters;
using SimModel.Models.Parameters;
using SimModel.ViewModels;
using TextBlock = Melnotro.Controls.Wpf.TextBlock;

namespace SimModel.Views
{
    public partial class MainView : Melnotro.Controls.Wpf.Window
    {
        /// <summary>
        /// Dependency property so that the XAML can bind buttons to the OK command; it defaults to
        /// null until the constructor sets it.
        /// </summary>
        public static readonly DependencyProperty OkCommandProperty = DependencyProperty.Register("OkCommand",
            typeof(ICommand), typeof(MainView), new PropertyMetadata(null));

        private readonly MainViewModel model;

        public MainView(MainViewModel model)
        {
            this.model = model ?? throw new ArgumentNullException(nameof(model));
            // DataContext is set before InitializeComponent so that the bindings in the XAML
            // resolve against the model as soon as they are created.
            DataContext = model;
            InitializeComponent();

            OkCommand = new SimpleCommand(Accept, model.CanAcceptFunc);

            if (model.HelpKey != null)
                new HelpWindowDecorator(model.HelpKey).ApplyTo(this);
        }

        /// <summary>
        ///     Gets or sets the OK command.
        /// </summary>
        public ICommand OkCommand
        {
            get { return (ICommand) GetValue(OkCommandProperty); }
            set { SetValue(OkCommandProperty, value); }
        }

        #region Events

        /// <summary>
        /// The native window handle first exists here, so this is the earliest point at which
        /// settings and the render mode can take effect.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            ApplySettings();
            SetRenderOptions(this);
        }

        /// <summary>
        /// Only when the host's internal option exists and reads true is the window's HwndTarget
        /// set to software-only rendering; a missing option, a null element or a source that is not
        /// an HwndSource leaves the default.
        /// </summary>
        protected virtual void SetRenderOptions(UIElement element)
        {
            string name = "System.UI.SoftwareRender";
            IInternalOptions internalOptions = DXP.GlobalVars.Client.GetInternalOptions();
            if (internalOptions.OptionExists(name) && (internalOptions.ReadBoolean(name) && element != null))
            {
                var presentationSource = PresentationSource.FromVisual(element) as System.Windows.Interop.HwndSource;
                if (presentationSource != null)
                {
                    System.Windows.Interop.HwndTarget compositionTarget = presentationSource.CompositionTarget;
                    if (compositionTarget != null)
                        compositionTarget.RenderMode = System.Windows.Interop.RenderMode.SoftwareOnly;
                }
            }
        }

        private void Accept()
        {
            model.AcceptChanges();
            // Settings are saved before DialogResult is set, because setting it closes the dialog.
            this.SaveWindowSettings(model.SettingsKey);
            DialogResult = true;
        }

        /// <summary>
        ///     Applies the saved properties to the window from registry.
        ///     If properties are not applied, then defaults are applied.
        /// </summary>
        private void ApplySettings()
        {
            // An empty or null SettingsKey skips the registry, so defaults are used.
            var settingsApplied = false;
            if (!string.IsNullOrEmpty(model.SettingsKey))
            {
                settingsApplied = this.TryApplyRegistrySettingsToTheWindow(
                    model.SettingsKey, model.DefaultHeight, model.DefaultWidth);
            }

            if (!settingsApplied)
                ApplyDefaultWindowSettings();
        }

        /// <summary>
        ///     Applies the default settings to the window.
        /// </summary>
        private void ApplyDefaultWindowSettings()
        {
            // A null default keeps the size given in the XAML; the window is centred on the screen
            // under the mouse in either case.
            if (model.DefaultHeight != null)
                Height = (double) model.DefaultHeight;

            if (model.DefaultWidth != null)
                Width = (double) model.DefaultWidth;

            this.CenterWindowOnMouseScreen();
        }

        /// <summary>
        /// When a cell takes focus it goes into edit mode and its first Control receives focus.
        /// When a hyperlink takes focus, focus moves to its enclosing cell, whose own focus event
        /// then does the work.
        /// </summary>
        private void OnDataGridCellGotFocus(object sender, RoutedEventArgs e)
        {
            var dataGrid = (DataGrid) sender;
            object originalSource = e.OriginalSource;
            if (e.OriginalSource?.GetType() == typeof(DataGridCell))
            {
                originalSource = e.OriginalSource;
                dataGrid.BeginEdit(e);
            }
            else if (e.OriginalSource is Hyperlink hyperlink)
            {
                hyperlink.Parent?.FindVisualParent<DataGridCell>()?.Focus();
            }

            // Null unless the focused source is a DataGridCell, because GetFirstChildByType
            // returns null for a null root.
            var focusElement = GetFirstChildByType<Control>(originalSource as DataGridCell);

            if (focusElement is CheckBox box)
            {
                // Toggling here lets one click change a check box, and UpdateSource pushes the new
                // value to the model at once rather than waiting for the edit to be committed.
                box.IsChecked = !box.IsChecked;
                BindingOperations.GetBindingExpression(box, System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty)?.UpdateSource();
            }
            else
                focusElement?.Focus();
        }

        /// <summary>
        /// Depth-first, pre-order search: each child is tested before its own subtree, so for a
        /// cell holding a Border that contains a CheckBox, the Border's subtree is searched before
        /// the next sibling.
        /// </summary>
        private T GetFirstChildByType<T>(DependencyObject rootProperty) where T : DependencyObject
        {
            if (rootProperty == null)
                return null;

            for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(rootProperty); i++)
            {
                var childProperty = System.Windows.Media.VisualTreeHelper.GetChild(rootProperty, i);
                if (childProperty is T child)
                    return child;

                var descendant = GetFirstChildByType<T>(childProperty);
                if (descendant != null)
                    return descendant;
            }

            return null;
        }

        #endregion

        /// <summary>
        ///     Called when [parameter name updated]. This event is used to update the parameter name font to Bold,
        ///     if the parameter is key parameter.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DataTransferEventArgs" /> instance containing the event data.</param>
        private void OnParameterNameUpdated(object sender, DataTransferEventArgs e)
        {
            var control = (TextBlock) sender;
            if (control == null)
                return;

            ParameterModel param = (ParameterModel) control.DataContext;
            // The converter picks the font weight from the bound ParameterModel, and running it
            // again each time the name's binding transfers a value keeps the weight current.
            control.FontWeight = ParameterFontWeightConverter.GetFontWeight(param);
        }
    }
}
