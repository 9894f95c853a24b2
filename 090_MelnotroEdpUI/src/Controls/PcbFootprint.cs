/*
 * Hosts a WinForms panel that shows a PCB component painter from the PCB server, and keeps a set
 * of WPF dependency properties in sync with that painter. Setting FootprintData drives the
 * control: FootprintDataChanged fills the name, library and description texts, then asynchronously
 * creates a painter form through GetPcbPreviewFormAsync and attaches it to PcbComponent, with
 * displayVersion making sure only the most recent request is attached. Rendering flags, hidden
 * layers, layer colours and pin colours are turned into pipe-separated key=value configuration
 * strings and sent to the painter through ConfigView or the Configurator delegate. Pin selection
 * flows both ways: the painter reports selections through ModelEditorSelectionListener into
 * SelectedPinsCollection, changes to that collection are pushed back, and suppressPinSelection
 * stops the echo between the two.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using Button = System.Windows.Controls.Button;
using System.Windows.Input;
using System.Windows.Media;
using RT_ClientServerInterface;
using RT_PCB;
using RT_IntegratedLibrary;
using WinForms = System.Windows.Forms;
using Melnotro.Edp.UI.Classes;
using Melnotro.Edp.UI.Utils;
using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.Converters;
using Melnotro.Controls.Wpf.Resources;

using DynamicResource = Melnotro.Controls.Wpf.Resources.DynamicResource;

#endregion Using directives

namespace Melnotro.Edp.UI.Controls
{
    /// <summary>
    /// A simple chip-footprint preview-control.
    /// </summary>
    public class PcbFootprint : UserControl
    {
        #region private fields

        /// <summary>
        /// Backing field for StartServerButton.
        /// </summary>
        private Button startServerButton;
        /// <summary>
        /// Default value for HostHeight.
        /// </summary>
        public const double DefaultHostHeight = 165;
        #endregion

        #region Dependency properties

        /// <summary>
        /// Holds the WinForms control that the constructor creates and wraps in PcbComponent. There
        /// is no change callback, and PcbComponent is fixed at construction, so assigning a
        /// different control later does not rewrap it.
        /// </summary>
        public static readonly DependencyProperty PcbControlProperty =
            DependencyProperty.Register(nameof(PcbControl), typeof(WinForms.Control), typeof(PcbFootprint),
                new PropertyMetadata(null));

        #region Dependency properties (data)

        /// <summary>
        /// Main input of the control. Every change, including a change to null, runs
        /// FootprintDataChanged. WPF only raises the callback when the value changes, so assigning
        /// the same instance again does nothing; OnStartServerClick calls the instance method
        /// directly for that reason.
        /// </summary>
        public static readonly DependencyProperty FootprintDataProperty =
            DependencyProperty.Register(
                nameof(FootprintData), typeof(PcbFootprintData), typeof(PcbFootprint),
                new PropertyMetadata(null, FootprintDataChanged));

        /// <summary>
        /// Read-only. FootprintDataChanged sets it to the data's Name, or to "Name is missing" when
        /// the name or the data is null, and IsLoadingChanged clears it.
        /// </summary>
        public static readonly DependencyPropertyKey FootprintNamePropertyKey =
            DependencyProperty.RegisterReadOnly(
                nameof(FootprintName), typeof(string), typeof(PcbFootprint),
                new PropertyMetadata(null));
        public static readonly DependencyProperty FootprintNameProperty = FootprintNamePropertyKey.DependencyProperty;

        /// <summary>
        /// Read-only. FootprintDataChanged first sets it to the data's Library, DisplayFootPrint
        /// sets it again once a painter is attached, and IsLoadingChanged replaces it with
        /// "Loading...".
        /// </summary>
        public static readonly DependencyPropertyKey LibraryDisplayTextPropertyKey =
            DependencyProperty.RegisterReadOnly(
                nameof(LibraryDisplayText), typeof(string), typeof(PcbFootprint),
                new PropertyMetadata(null));
        public static readonly DependencyProperty LibraryDisplayTextProperty = LibraryDisplayTextPropertyKey.DependencyProperty;

        /// <summary>
        /// Computed only by UpdateVisibilityLibraryDisplayText from ShowLibraryDisplayText and the
        /// current data's Library.
        /// </summary>
        public static readonly DependencyPropertyKey IsVisibleLibraryDisplayTextKey =
            DependencyProperty.RegisterReadOnly(
                nameof(IsVisibleLibraryDisplayText), typeof(bool), typeof(PcbFootprint),
                new PropertyMetadata(false));
        public static readonly DependencyProperty IsVisibleLibraryDisplayTextProperty = IsVisibleLibraryDisplayTextKey.DependencyProperty;

        /// <summary>
        /// Switch that the caller can set, default true. Each change recomputes
        /// IsVisibleLibraryDisplayText against the current FootprintData.
        /// </summary>
        public static readonly DependencyProperty ShowLibraryDisplayTextProperty =
            DependencyProperty.Register(
                nameof(ShowLibraryDisplayText), typeof(bool), typeof(PcbFootprint),
                new PropertyMetadata(true, ShowLibraryDisplayChanged));

        /// <summary>
        /// Read-only. It is built by DisplayDescription, so it may carry the "Description: "
        /// prefix, and IsLoadingChanged clears it.
        /// </summary>
        public static readonly DependencyPropertyKey DescriptionDisplayTextPropertyKey =
            DependencyProperty.RegisterReadOnly(
                nameof(DescriptionDisplayText), typeof(string), typeof(PcbFootprint),
                new PropertyMetadata(null));
        public static readonly DependencyProperty DescriptionDisplayTextProperty = DescriptionDisplayTextPropertyKey.DependencyProperty;

        /// <summary>
        /// Computed only by UpdateVisibilityDescriptionDisplayText. It is true only when
        /// ShowDescriptionDisplayText is set and the data has a non-empty Description.
        /// </summary>
        public static readonly DependencyPropertyKey IsVisibleDescriptionPropertyKey =
            DependencyProperty.RegisterReadOnly(
                nameof(IsVisibleDescription), typeof(bool), typeof(PcbFootprint),
                new PropertyMetadata(false));
        public static readonly DependencyProperty IsVisibleDescriptionProperty = IsVisibleDescriptionPropertyKey.DependencyProperty;

        /// <summary>
        /// Switch that the caller can set, default true. Each change recomputes
        /// IsVisibleDescription against the current FootprintData.
        /// </summary>
        public static readonly DependencyProperty ShowDescriptionDisplayTextProperty =
            DependencyProperty.Register(
                nameof(ShowDescriptionDisplayText), typeof(bool), typeof(PcbFootprint),
                new PropertyMetadata(true, ShowDescriptionDisplayTextChanged));

        /// <summary>
        /// When true, DisplayDescription leaves out the "Description: " prefix. It has no change
        /// callback, so a new value only shows at the next DisplayDescription call, which happens
        /// on a FootprintData change or a painter attach.
        /// </summary>
        public static readonly DependencyProperty HideDescriptionWordProperty =
            DependencyProperty.Register(
                nameof(HideDescriptionWord), typeof(bool), typeof(PcbFootprint),
                new PropertyMetadata(false));

        /// <summary>
        /// Plain flag with no change callback, default true.
        /// </summary>
        public static readonly DependencyProperty ShowFootprintNameProperty =
            DependencyProperty.Register(
                nameof(ShowFootprintName), typeof(bool), typeof(PcbFootprint),
                new PropertyMetadata(true));

        /// <summary>
        /// Default radius is 4 on every corner.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register(
                nameof(CornerRadius), typeof(CornerRadius), typeof(PcbFootprint),
                new PropertyMetadata(new CornerRadius(4)));

        /// <summary>
        /// Executed with a null parameter by OnStartServerClick, right after the PCB server is
        /// started.
        /// </summary>
        public static readonly DependencyProperty LoadPcbPreviewCommandProperty =
            DependencyProperty.Register(
                nameof(LoadPcbPreviewCommand), typeof(ICommand), typeof(PcbFootprint),
                new PropertyMetadata(null));

        /// <summary>
        /// Set first from the data's IsLoaded. GetPcbPreviewFormAsync then overwrites it with
        /// whether a PCB server interface could be obtained.
        /// </summary>
        public static readonly DependencyPropertyKey IsComponentLoadedPropertyKey =
            DependencyProperty.RegisterReadOnly(
                nameof(IsComponentLoaded), typeof(bool), typeof(PcbFootprint),
                new PropertyMetadata(false));

        public static readonly DependencyProperty IsComponentLoadedProperty = IsComponentLoadedPropertyKey.DependencyProperty;
        /// <summary>
        /// True when the data has no preview model, or when the resolved file path is blank or "*".
        /// GetPcbPreviewFormAsync resets it to false before resolving the path.
        /// </summary>
        public static readonly DependencyPropertyKey IsMissingFootprintKey =
            DependencyProperty.RegisterReadOnly(
                nameof(IsMissingFootprint), typeof(bool), typeof(PcbFootprint),
                new PropertyMetadata(false));
        public static readonly DependencyProperty IsMissingFootprintProperty = IsMissingFootprintKey.DependencyProperty;
        /// <summary>
        /// Set to the data's ErrorMessage only in the branch where the data has no preview model.
        /// It is not cleared when a later footprint does load.
        /// </summary>
        public static readonly DependencyPropertyKey MissingFootprintDetailsKey =
            DependencyProperty.RegisterReadOnly(
                nameof(MissingFootprintDetails), typeof(string), typeof(PcbFootprint),
                new PropertyMetadata(null));
        public static readonly DependencyProperty MissingFootprintDetailsProperty = MissingFootprintDetailsKey.DependencyProperty;

        #endregion


        #region Dependency properties (rendering)

        /// <summary>
        /// Render in 2D or "Flat mode" style if true. Render in volumetric mode (3D) if false.
        /// </summary>
        public static readonly DependencyProperty Only2DProperty =
            DependencyProperty.Register(
                nameof(Only2D), typeof(bool), typeof(PcbFootprint),
                new PropertyMetadata(false));

        /// <summary>
        /// Show or hide 3D bodies.
        /// </summary>
        public static readonly DependencyProperty Hide3DBodiesProperty =
            DependencyProperty.Register(
                nameof(Hide3DBodies), typeof(bool), typeof(PcbFootprint),
                new PropertyMetadata(false));

        /// <summary>
        /// Draw each pin with a background in the PcbPreview based on its highlight color.
        /// </summary>
        public static readonly DependencyProperty PinSelectionStyleProperty =
            DependencyProperty.Register(
                nameof(PinSelectionStyle), typeof(PinSelectionStyle), typeof(PcbFootprint),
                new PropertyMetadata(null));

        /// <summary>
        /// Layers to remove from pcb view.
        /// </summary>
        public static readonly DependencyProperty HiddenLayersProperty =
            DependencyProperty.Register(
                nameof(HiddenLayers), typeof(TLayerConstant[]), typeof(PcbFootprint),
                new PropertyMetadata(null, HiddenLayersChanged));

        /// <summary>
        /// Layers colors.
        /// </summary>
        public static readonly DependencyProperty LayersColorsProperty =
            DependencyProperty.Register(
                nameof(LayersColors), typeof(Tuple<TLayerConstant, Color>[]), typeof(PcbFootprint),
                new PropertyMetadata(null, LayersColorsChanged));

        /// <summary>
        /// The brush used to fill the control background
        /// when the control is in Volumetric mode (3D).
        /// </summary>
        public static readonly DependencyProperty VolumetricModeBackgroundProperty =
            DependencyProperty.Register(
                nameof(VolumetricModeBackground), typeof(Brush), typeof(PcbFootprint),
                new PropertyMetadata(Brushes.Transparent));

        /// <summary>
        /// The brush used to fill the control background
        /// when the control is in Flat mode (2D).
        /// </summary>
        public static readonly DependencyProperty FlatModeBackgroundProperty =
            DependencyProperty.Register(
                nameof(FlatModeBackground), typeof(Brush), typeof(PcbFootprint),
                new PropertyMetadata(Brushes.Transparent));

        #endregion

        #region Dependency properties (other)
        
        /// <summary>
        /// Only the change to true has an effect, through IsLoadingChanged. Setting it back to
        /// false does not restore the texts; they come back on the next FootprintData change.
        /// </summary>
        public static readonly DependencyProperty IsLoadingProperty =
            DependencyProperty.Register(
                nameof(IsLoading), typeof(bool), typeof(PcbFootprint),
                new PropertyMetadata(false, IsLoadingChanged));

        /// <summary>
        /// Defaults to LibraryCaptionText. IsLoadingChanged empties it, and
        /// UpdateVisibilityLibraryDisplayText restores it.
        /// </summary>
        public static readonly DependencyProperty LibraryCaptionProperty =
            DependencyProperty.Register(
                nameof(LibraryCaption), typeof(string), typeof(PcbFootprint),
                new PropertyMetadata(LibraryCaptionText));

        /// <summary>
        /// Read-only. It stays IntPtr.Zero until OnApplyTemplate copies PcbComponent.Handle into
        /// it.
        /// </summary>
        public static readonly DependencyPropertyKey PcbComponentHandlePropertyKey =
            DependencyProperty.RegisterReadOnly(
                nameof(PcbComponentHandle), typeof(IntPtr), typeof(PcbFootprint),
                new PropertyMetadata(IntPtr.Zero));
        public static readonly DependencyProperty PcbComponentHandleProperty = PcbComponentHandlePropertyKey.DependencyProperty;

        /// <summary>
        /// Default true. It is read from a new painter in GetPcbPreviewFormAsync and kept current
        /// through OnPainter3DChanged. Each change runs Is3DPropertyChangedCallback so the painter
        /// background follows the mode.
        /// </summary>
        public static readonly DependencyProperty Is3DProperty =
            DependencyProperty.Register(
                nameof(Is3D), typeof(bool), typeof(PcbFootprint),
                new PropertyMetadata(true, Is3DPropertyChangedCallback));

        /// <summary>
        /// Default true. DisplayFootPrint overwrites it with the painter's GetIsItemNotFound once a
        /// form has been attached.
        /// </summary>
        public static readonly DependencyProperty IsItemNotFoundProperty =
            DependencyProperty.Register(
                nameof(IsItemNotFound), typeof(bool), typeof(PcbFootprint),
                new PropertyMetadata(true));

        public static readonly DependencyProperty IppForegroundProperty =
            DependencyProperty.Register(
                nameof(IppForeground), typeof(Brush), typeof(PcbFootprint),
                new PropertyMetadata(DynamicResource.ControlNormalForeground));

        /// <summary>
        /// Default DefaultHostHeight (165). AffectsMeasure makes a change trigger a new layout
        /// measure pass.
        /// </summary>
        public static readonly DependencyProperty HostHeightProperty =
            DependencyProperty.Register(
                nameof(HostHeight), typeof(double), typeof(PcbFootprint),
                new FrameworkPropertyMetadata(DefaultHostHeight, FrameworkPropertyMetadataOptions.AffectsMeasure));

        #endregion

        #endregion

        /// <summary>
        /// The painter background depends on Is3D, because GetBackgroundConfig picks
        /// VolumetricModeBackground or FlatModeBackground by it. So a mode switch has to re-send
        /// the whole base configuration to the current painter.
        /// </summary>
        private static void Is3DPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var pcbFootprint = (PcbFootprint)d;
            // Returns early when no painter view is attached yet, or when both brushes are equal,
            // since the background string would then be unchanged.
            if (((pcbFootprint?.PcbComponent?.GetExternalForm() as IPCB_ComponentPainterView) is not { } painterView) ||
                pcbFootprint?.VolumetricModeBackground.Equals(pcbFootprint.FlatModeBackground) == true)
                return;
            // BuildConfig reads the new Is3D value, so the top and bottom colours come from the
            // brush for the mode just entered. The 2DOnly and Hide3DBodies flags are re-sent along
            // with them.
            var config = pcbFootprint!.BuildConfig();
            painterView.ConfigView(config);
            // The camera is reset after each reconfiguration in which the backgrounds differ.
            painterView.SetCameraAngle(0, 0, 0, 0, 0, 0, 0, 0.7);
        }

        private static void IsLoadingChanged(DependencyObject obj, DependencyPropertyChangedEventArgs arg)
        {
            // Only a change to true is handled. A change back to false, or a sender that is not a
            // PcbFootprint, is ignored.
            if (obj is not PcbFootprint pcbFootprint ||
                (bool)arg.NewValue is not true) return;
            (pcbFootprint.PcbComponent.GetExternalForm() as IPCB_ComponentPainterView)?.SetComponentByPath(null, null);
            // Clears the painter by passing a null name and path, then blanks the texts.
            // displayVersion is not changed here, so a DisplayFootPrint that is already awaiting
            // can still attach its form afterwards.
            pcbFootprint.FootprintName = string.Empty;
            pcbFootprint.DescriptionDisplayText = string.Empty;
            // The placeholder goes into the library text line while the caption beside it is
            // emptied.
            pcbFootprint.LibraryDisplayText = "Loading...";
            // UpdateVisibilityLibraryDisplayText restores the caption on the next data change.
            pcbFootprint.LibraryCaption = string.Empty;
        }

        /// <summary>
        /// Handles changes to the FootprintData property.
        /// </summary>
        private static void FootprintDataChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // Forwards the new value to the instance overload. The `as` cast turns anything that
            // is not PcbFootprintData into null.
            if (obj is PcbFootprint pcbFootprint)
            {
                var footprintData = args.NewValue as PcbFootprintData;
                pcbFootprint.FootprintDataChanged(footprintData);
            }
        }

        /// <summary>
        /// Handles changes to the ShowLibraryDisplayText property.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="arg"></param>
        private static void ShowLibraryDisplayChanged(DependencyObject obj, DependencyPropertyChangedEventArgs arg)
        {
            // Recomputes visibility from the current FootprintData, not from the value that just
            // changed.
            if (obj is PcbFootprint pcbFootprint)
                pcbFootprint.UpdateVisibilityLibraryDisplayText(pcbFootprint.FootprintData);
        }

        /// <summary>
        /// Handles changes to the ShowDescriptionDisplayText property.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="arg"></param>
        private static void ShowDescriptionDisplayTextChanged(DependencyObject obj, DependencyPropertyChangedEventArgs arg)
        {
            // Recomputes visibility from the current FootprintData, not from the value that just
            // changed.
            if (obj is PcbFootprint pcbFootprint)
                pcbFootprint.UpdateVisibilityDescriptionDisplayText(pcbFootprint.FootprintData);
        }

        /// <summary>
        /// Re-sends the hidden-layer configuration. It is dropped when no painter or no
        /// IModelEditor2 server is available.
        /// </summary>
        private static void HiddenLayersChanged(DependencyObject obj, DependencyPropertyChangedEventArgs arg)
        {
            if (obj is PcbFootprint pcbFootprint)
                pcbFootprint.UpdateLayersVisibility();
        }

        /// <summary>
        /// Re-sends the layer-colour configuration. It is dropped when no painter or no
        /// IModelEditor2 server is available.
        /// </summary>
        private static void LayersColorsChanged(DependencyObject obj, DependencyPropertyChangedEventArgs arg)
        {
            if (obj is PcbFootprint pcbFootprint)
                pcbFootprint.UpdateLayersColors();
        }

        #region Public properties

        /// <summary>
        /// Gets Pcb4 form handle as <see cref="IntPtr"/>.
        /// </summary>
        public IntPtr PcbComponentHandle
        {
            get => (IntPtr)GetValue(PcbComponentHandleProperty);
            private set => SetValue(PcbComponentHandlePropertyKey, value);
        }

        /// <summary>
        /// Gets/sets IsLoading of the control.
        /// </summary>
        public bool IsLoading
        {
            get => (bool)GetValue(IsLoadingProperty);
            set => SetValue(IsLoadingProperty, value);
        }

        /// <summary>
        /// Gets/sets LibraryCaption of the control.
        /// </summary>
        public string LibraryCaption
        {
            get => (string)GetValue(LibraryCaptionProperty);
            set => SetValue(LibraryCaptionProperty, value);
        }

        /// <summary>
        /// Gets/sets ShowLibraryDisplayText of the control.
        /// </summary>
        public bool ShowLibraryDisplayText
        {
            get => (bool)GetValue(ShowLibraryDisplayTextProperty);
            set => SetValue(ShowLibraryDisplayTextProperty, value);
        }

        /// <summary>
        /// Gets IsVisibleLibraryDisplayTextKey of the control.
        /// </summary>
        public bool IsVisibleLibraryDisplayText
        {
            get => (bool)GetValue(IsVisibleLibraryDisplayTextProperty);
            private set => SetValue(IsVisibleLibraryDisplayTextKey, value);
        }

        /// <summary>
        /// Gets LibraryDisplayText of the control.
        /// </summary>
        public string LibraryDisplayText
        {
            get => (string)GetValue(LibraryDisplayTextProperty);
            private set => SetValue(LibraryDisplayTextPropertyKey, value);
        }

        /// <summary>
        /// Updates the visibility of the library display text based on the provided footprint data.
        /// </summary>
        /// <param name="footprintData">The data representing the footprint to determine visibility.</param>
        private void UpdateVisibilityLibraryDisplayText(PcbFootprintData footprintData)
        {
            // True only if the switch is on and the data has a library name. For example, a null
            // FootprintData or a Library of "" gives false, even when ShowLibraryDisplayText is
            // true.
            IsVisibleLibraryDisplayText = ShowLibraryDisplayText &&
                                          !string.IsNullOrEmpty(footprintData?.Library);
            // Restores the caption that IsLoadingChanged empties.
            LibraryCaption = LibraryCaptionText;
        }


        /// <summary>
        /// Gets/sets ShowDescriptionDisplayText of the control.
        /// </summary>
        public bool ShowDescriptionDisplayText
        {
            get => (bool)GetValue(ShowDescriptionDisplayTextProperty);
            set => SetValue(ShowDescriptionDisplayTextProperty, value);
        }

        /// <summary>
        /// Gets/sets HideDescriptionWord of the control.
        /// </summary>
        public bool HideDescriptionWord
        {
            get => (bool)GetValue(HideDescriptionWordProperty);
            set => SetValue(HideDescriptionWordProperty, value);
        }

        /// <summary>
        /// Gets IsVisibleDescription of the control.
        /// </summary>
        public bool IsVisibleDescription
        {
            get => (bool)GetValue(IsVisibleDescriptionProperty);
            private set => SetValue(IsVisibleDescriptionPropertyKey, value);
        }

        /// <summary>
        /// Gets DescriptionDisplayText of the control.
        /// </summary>
        public string DescriptionDisplayText
        {
            get => (string)GetValue(DescriptionDisplayTextProperty);
            private set => SetValue(DescriptionDisplayTextPropertyKey, value);
        }

        private void DisplayDescription(PcbFootprintData footprintData)
        {
            // With null data nothing is touched, so the previous description text and its
            // visibility stay as they were.
            if (footprintData is null)
                return;

            // For a Description of "SOIC body" this gives "Description: SOIC body", or just "SOIC
            // body" when HideDescriptionWord is set. An empty or null description always gives an
            // empty string.
            DescriptionDisplayText = string.IsNullOrEmpty(footprintData.Description) ? string.Empty :
                (HideDescriptionWord ? string.Empty : "Description: ") +
                footprintData.Description;
            // Visibility is recomputed only on this non-null path.
            UpdateVisibilityDescriptionDisplayText(footprintData);
        }
        /// <summary>
        /// Updates the visibility of the description display text based on the provided footprint data.
        /// </summary>
        private void UpdateVisibilityDescriptionDisplayText(PcbFootprintData footprintData)
        {
            // ShowDescriptionDisplayTextChanged and DisplayDescription both call this, so
            // visibility follows either the switch or the data.
            IsVisibleDescription = ShowDescriptionDisplayText &&
                                   !string.IsNullOrEmpty(footprintData?.Description);
        }
        
        /// <summary>
        /// Gets/sets ShowFootprintName of the control.
        /// </summary>
        public bool ShowFootprintName
        {
            get => (bool)GetValue(ShowFootprintNameProperty);
            set => SetValue(ShowFootprintNameProperty, value);
        }

        /// <summary>
        /// Gets/sets VolumetricModeBackground of the control.
        /// </summary>
        public Brush VolumetricModeBackground
        {
            get => (Brush)GetValue(VolumetricModeBackgroundProperty);
            set => SetValue(VolumetricModeBackgroundProperty, value);
        }

        /// <summary>
        /// Gets/sets FlatModeBackground of the control.
        /// </summary>
        public Brush FlatModeBackground
        {
            get => (Brush)GetValue(FlatModeBackgroundProperty);
            set => SetValue(FlatModeBackgroundProperty, value);
        }

        /// <summary>
        /// Gets/sets LoadPcbPreviewCommand of the control.
        /// </summary>
        public ICommand LoadPcbPreviewCommand
        {
            get => (ICommand)GetValue(LoadPcbPreviewCommandProperty);
            set => SetValue(LoadPcbPreviewCommandProperty, value);
        }

        /// <summary>
        /// Gets FootprintName of the control.
        /// </summary>
        public string FootprintName
        {
            get => (string)GetValue(FootprintNameProperty);
            private set => SetValue(FootprintNamePropertyKey, value);
        }

        /// <summary>
        /// Gets IsMissingFootprint of the control.
        /// </summary>
        public bool IsMissingFootprint
        {
            get => (bool)GetValue(IsMissingFootprintProperty);
            private set => SetValue(IsMissingFootprintKey, value);
        }

        /// <summary>
        /// Gets MissingFootprintDetails of the control.
        /// </summary>
        public string MissingFootprintDetails
        {
            get => (string)GetValue(MissingFootprintDetailsProperty);
            private set => SetValue(MissingFootprintDetailsKey, value);
        }

        /// <summary>
        /// Gets IsComponentLoaded of the control.
        /// </summary>
        public bool IsComponentLoaded
        {
            get => (bool)GetValue(IsComponentLoadedProperty);
            private set => SetValue(IsComponentLoadedPropertyKey, value);
        }

        public CornerRadius CornerRadius
        {
            get => (CornerRadius)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }

        /// <summary>
        /// Gets/sets FootprintData of the control.
        /// </summary>
        public PcbFootprintData FootprintData
        {
            get => (PcbFootprintData)GetValue(FootprintDataProperty);
            set => SetValue(FootprintDataProperty, value);
        }

        /// <summary>
        /// Gets/sets Only2D of the control.
        /// </summary>
        public bool Only2D
        {
            get => (bool)GetValue(Only2DProperty);
            set => SetValue(Only2DProperty, value);
        }

        /// <summary>
        /// Gets/sets Hide3DBodies of the control.
        /// </summary>
        public bool Hide3DBodies
        {
            get => (bool)GetValue(Hide3DBodiesProperty);
            set => SetValue(Hide3DBodiesProperty, value);
        }

        /// <summary>
        /// Gets/sets PinSelectionStyle of the control.
        /// </summary>
        public PinSelectionStyle PinSelectionStyle
        {
            get => (PinSelectionStyle)GetValue(PinSelectionStyleProperty);
            set => SetValue(PinSelectionStyleProperty, value);
        }

        /// <summary>
        /// Gets/sets TLayerConstant list for hidden paint layers.
        /// </summary>
        public TLayerConstant[] HiddenLayers
        {
            get => (TLayerConstant[])GetValue(HiddenLayersProperty);
            set => SetValue(HiddenLayersProperty, value);
        }

        /// <summary>
        /// Gets/sets color and TLayerConstant list for paint layers.
        /// </summary>
        public Tuple<TLayerConstant, Color>[] LayersColors
        {
            get => (Tuple<TLayerConstant, Color>[])GetValue(LayersColorsProperty);
            set => SetValue(LayersColorsProperty, value);
        }

        public double HostHeight
        {
            get => (double)GetValue(HostHeightProperty);
            set => SetValue(HostHeightProperty, value);
        }

        public bool Is3D
        {
            get => (bool)GetValue(Is3DProperty);
            set => SetValue(Is3DProperty, value);
        }

        public bool IsItemNotFound
        {
            get => (bool)GetValue(IsItemNotFoundProperty);
            set => SetValue(IsItemNotFoundProperty, value);
        }

        public Brush IppForeground
        {
            get => (Brush)GetValue(IppForegroundProperty);
            set => SetValue(IppForegroundProperty, value);
        }

        /// <summary>
        /// Used both as the LibraryCaption default value and as the value restored after loading.
        /// </summary>
        private const string LibraryCaptionText = "Library:";

        #endregion

        /// <summary>
        /// Initializes static members of the <see cref="PcbFootprint"/> class.
        /// </summary>
        static PcbFootprint()
        {
            // Points the default style key at this type, so the theme's template for PcbFootprint
            // is applied and OnApplyTemplate can find PART_StartServerButton.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(PcbFootprint), new FrameworkPropertyMetadata(typeof(PcbFootprint)));
        }

        /// <summary>
        /// Created once in the constructor around PcbControl and never replaced. Painter forms are
        /// swapped in and out through SetExternalForm.
        /// </summary>
        private DXP.ExternalFormComponent PcbComponent { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PcbFootprint" /> class.
        /// </summary>
        public PcbFootprint()
        {
            // The WinForms control must exist before PcbComponent is built around it, so these two
            // lines must stay in this order.
            PcbControl = new global::System.Windows.Forms.UserControl();
            PcbComponent = new DXP.ExternalFormComponent(PcbControl);
        }

        #region template handling

        /// <summary>
        /// If you want to easily override/extend the behavior of a control, 
        /// you generally want to override this method and look for expected named elements from the template in your OnApplyTemplate. 
        /// Ex: button = base.GetTemplateChild("MyButton") as Button; 
        /// </summary>
        public override void OnApplyTemplate()
        {
            // Let the base class finish applying the template before reading parts from it.
            base.OnApplyTemplate(); // required after overriding

            // The handle is only published once the template is applied, so PcbComponentHandle is
            // IntPtr.Zero before that.
            PcbComponentHandle = PcbComponent.Handle;

            // Attach events to template elements.
            StartServerButton = GetTemplateChild("PART_StartServerButton") as Button;
        }

        private Button StartServerButton
        {
            get => startServerButton;
            set
            {
                // Detaches from the previous button first, so a re-applied template does not leave
                // two click handlers.
                if (startServerButton is not null)
                    startServerButton.Click -= OnStartServerClick;
                startServerButton = value;
                // Subscribes on the new button reference.
                startServerButton.Click += OnStartServerClick;
            }
        }

        #region Event handlers

        /// <summary>
        /// Starts the PCB server module and runs LoadPcbPreviewCommand. If the current data already
        /// has a file path and a pattern, it marks the data as loaded and re-runs
        /// FootprintDataChanged. Assigning the same FootprintData instance would not raise the
        /// property callback, which is why the method is called directly.
        /// </summary>
        private void OnStartServerClick(object sender, RoutedEventArgs e)
        {
            DXP.GlobalVars.Client.StartServer("PCB");
            LoadPcbPreviewCommand?.Execute(null);
            // Only checks that the FilePath and Pattern value holders exist; their awaited values
            // are resolved later in GetPcbPreviewFormAsync.
            if (FootprintData?.PcbPreviewModel?.FilePath is not null)
            {
                if (FootprintData?.PcbPreviewModel?.Pattern is not null)
                {
                    // We are basically going to fake that the component is loaded externally
                    FootprintData.IsLoaded = true;
                    FootprintDataChanged(FootprintData);
                }
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Gets/Sets host control.
        /// </summary>
        public WinForms.Control PcbControl
        {
            get => (WinForms.Control)GetValue(PcbControlProperty);
            set => SetValue(PcbControlProperty, value);
        }
        #region Private properties

        /// <summary>
        /// Captures displayVersion before awaiting. If FootprintDataChanged runs again meanwhile,
        /// the created form is dropped. For example, data A sets the version to 1 and data B sets
        /// it to 2 before A's form arrives, so A sees 1 != 2 and returns without attaching.
        /// </summary>
        private async Task DisplayFootPrint(PcbFootprintData data)
        {
            var version = displayVersion;
            var form = await GetPcbPreviewFormAsync(data.PcbPreviewModel);
            if (version != displayVersion)
                return;
            // A null form still replaces the previous painter, so the panel is left empty when the
            // server is unavailable.
            PcbComponent.SetExternalForm(form);
            if (form is null)
                return;
            // Sends the current layer, pin colour and selection settings to the new painter.
            UpdateLayersVisibility();
            UpdateLayersColors();
            // A Reset event makes OnPinColorsChanged clear and then re-send every pin colour.
            OnPinColorsChanged(PinColors, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            // The selection listener is registered again because it belongs to the previous
            // ExternalForm.
            if (SelectedPinsCollection is not null)
                RegisterListener(new ModelEditorSelectionListener(this));
            ShowPinsAsSelected(SelectedPinsCollection);
            // Cleared first, so the library text is empty when the preview model has gone away
            // during the await.
            LibraryDisplayText = string.Empty;
            if (data.PcbPreviewModel is not null)
                LibraryDisplayText = data.Library;
            DisplayDescription(data);
            // GetPcbPreviewFormAsync builds the form from a painter view, so this cast matches the
            // object created there.
            var externalForm = ((IPCB_ComponentPainterView)form);
            IsItemNotFound = externalForm.GetIsItemNotFound();
        }

        /// <summary>
        /// React on change of 'FootprintData'
        /// </summary>
        private void FootprintDataChanged(PcbFootprintData footprintData)
        {
            // Invalidates any DisplayFootPrint still awaiting its form.
            displayVersion++;
            FootprintName = footprintData?.Name ?? "Name is missing";
            LibraryDisplayText = footprintData?.Library;
            UpdateVisibilityLibraryDisplayText(footprintData);
            // May be overwritten shortly afterwards by GetPcbPreviewFormAsync with whether the PCB
            // server is available.
            IsComponentLoaded = footprintData?.IsLoaded ?? false;
            DisplayDescription(footprintData);
            // The task is started and not awaited, so the painter appears after this method has
            // returned.
            if (footprintData?.PcbPreviewModel is not null)
                _ = DisplayFootPrint(footprintData);
            else
            {
                // Reached when there is no preview model, including when the data is null. For
                // null data the details become null while IsMissingFootprint is still set to true.
                MissingFootprintDetails = footprintData?.ErrorMessage;
                IsMissingFootprint = true;
            }

            // Sent to whatever painter is attached now, which is usually the previous one.
            // DisplayFootPrint repeats these calls once the new form is attached.
            UpdateLayersVisibility();
            UpdateLayersColors();
            // The PinColors setter rewires its change handler and replays all colours.
            PinColors = footprintData?.PinColors;
            // Setting the collection also registers or unregisters the selection listener on the
            // current painter.
            SelectedPinsCollection = footprintData?.SelectedPins;
            // Pushes the new selection to the painter straight away instead of waiting for a
            // collection change.
            ShowPinsAsSelected(SelectedPinsCollection);
        }

        /// <summary>
        /// Looked up on each access, so it reflects whether the PCB server module is running at
        /// that moment.
        /// </summary>
        private IServerModule PcbServerModule => DXP.GlobalVars.Client.GetServerModuleByName("PCB");

        /// <summary>
        /// Null when the module is missing or does not implement the PCB server interface.
        /// </summary>
        private IPCB_ServerInterface PcbServer => PcbServerModule as IPCB_ServerInterface;

        /// <summary>
        /// Null when the module is missing or does not implement IHighlightedModelEditor; every pin
        /// helper then does nothing.
        /// </summary>
        private IHighlightedModelEditor ModelEditor => PcbServerModule as IHighlightedModelEditor;

        /// <summary>
        /// Null when the module is missing or does not implement IModelEditor2, which makes
        /// Configurator null.
        /// </summary>
        private IModelEditor2 ModelEditor2 => PcbServerModule as IModelEditor2;

        /// <summary>
        /// Creates the PCB component painter external form for the given preview item.
        /// </summary>
        private async Task<IExternalForm> GetPcbPreviewFormAsync(PreviewInfo item)
        {
            // A null preview item gives no form and leaves the missing and loaded flags unchanged.
            if (item is null)
                return null;
            IsMissingFootprint = false;
            var serverInterface = PcbServer;
            // Without a PCB server no painter can be made, so the component counts as not loaded.
            IsComponentLoaded = serverInterface is not null;

            if (serverInterface is null)
                return null;
            var externalForm = serverInterface.CreateComponentPainter();
            // The painter's component-view interface is used below for configuration and loading.
            var componentExternalForm = (IPCB_ComponentPainterView)externalForm;
            // Both values are awaited, so the painter exists before the path and name are
            // resolved.
            var filePath = await item.FilePath.Value;
            var pcbName = await item.Pattern.Value;
            // A blank path or "*" marks the footprint as missing, but the painter is still
            // configured and told to load it.
            IsMissingFootprint = string.IsNullOrWhiteSpace(filePath) || filePath == "*";
            // Read before BuildConfig so that GetBackgroundConfig chooses the brush for the
            // painter's actual mode.
            Is3D = componentExternalForm.GetIs3D();
            // Keeps Is3D in step when the painter switches mode by itself; each switch also runs
            // Is3DPropertyChangedCallback.
            componentExternalForm.Register3DChangedHandler(new PcbComponentPainter3DChangedHandler(OnPainter3DChanged));
            // Base configuration first, then the extended one. BuildConfigEx returns an empty
            // string when there is no PinSelectionStyle, and ConfigView skips it.
            ConfigView(componentExternalForm, BuildConfig());
            ConfigView(componentExternalForm, BuildConfigEx());
            // The component is loaded only after all configuration has been applied.
            componentExternalForm.SetComponentByPath(pcbName, filePath);
            return (IExternalForm)externalForm;
        }

        private void ConfigView(IPCB_ComponentPainterView componentPainterView, string config)
        {
            // Empty strings are never sent to the painter.
            if (string.IsNullOrEmpty(config))
                return;
            componentPainterView.ConfigView(config);
        }

        /// <summary>
        /// Starts from the background settings and appends flags. For example, with Only2D set and
        /// Hide3DBodies clear the result is the background string followed by "|2DOnly=True".
        /// </summary>
        private string BuildConfig()
        {
            var config = GetBackgroundConfig();
            if (Only2D)
                config += "|2DOnly=True";
            if (Hide3DBodies)
                config += "|Hide3DBodies=True";
            return config;
        }

        private string GetBackgroundConfig()
        {
            // The Is3D value picks which of the two brushes supplies the colours.
            var background = Is3D ? VolumetricModeBackground : FlatModeBackground;
            // A gradient with at least one stop uses its first stop as the top colour and its last
            // stop as the bottom colour. Any stops in between are ignored.
            if (background is LinearGradientBrush linearGradientBrush && 
                linearGradientBrush.GradientStops.Any())
            {
                var colorTop = ColorToUInt(linearGradientBrush.GradientStops.First().Color);
                var colorBottom = ColorToUInt(linearGradientBrush.GradientStops.Last().Color);
                return GetBackgroundConfig(colorTop, colorBottom);
            }
            if (background is SolidColorBrush solidColorBrush)
            {
                var color = ColorToUInt(solidColorBrush.Color);
                // A solid brush gives the same colour for top and bottom, so the background shows
                // as a flat fill.
                return GetBackgroundConfig(color, color);
            }
            // Other brush types, and gradients without stops, send 0 for both colours.
            return GetBackgroundConfig(0, 0);
        }

        /// <summary>
        /// Produces three pipe-separated key=value pairs, with colours written as unsigned integers
        /// from ColorToUInt.
        /// </summary>
        private static string GetBackgroundConfig(uint topColor, uint bottomColor) =>
            string.Format("CustomBackgroundGradient=True|CustomBackgroundGradientColorTop={0}|CustomBackgroundGradientColorBottom={1}", topColor, bottomColor);

        private string BuildConfigEx()
        {
            // The string is built with a leading pipe per entry, so the ExtendedPreviewConfig
            // header can be prepended without a separator.
            var sb = new StringBuilder();
            if (PinSelectionStyle is not null)
                sb.Append($"|PinSelectionStyle={PinSelectionStyle.FillStyle}|PinSelectionColor={ColorToUInt(PinSelectionStyle.Color)}");

            // No entries gives an empty string, which ConfigView skips.
            if (sb.Length <= 0)
                return sb.ToString();
            // With a style set the result reads
            // "ExtendedPreviewConfig=True|PinSelectionStyle=<fill>|PinSelectionColor=<number>".
            sb.Insert(0, "ExtendedPreviewConfig=True");
            return sb.ToString();
        }

        /// <summary>
        /// Callback registered on the painter. Assigning Is3D here triggers
        /// Is3DPropertyChangedCallback.
        /// </summary>
        private void OnPainter3DChanged(bool is3D) => Is3D = is3D;

        private uint ColorToUInt(Color color) => SolidColorBrushToUIntConverter.ConvertToUint(color);

        /// <summary>
        /// The painter currently attached to PcbComponent, or null before the first attach.
        /// </summary>
        private IExternalForm ExternalForm => PcbComponent?.GetExternalForm();

        /// <summary>
        /// Highlights pins in the Pcb preview for a component or footprint.
        /// </summary>
        /// <param name="pinNames">PinNames</param>
        /// <param name="highlightColor">The color that will be assigned to the matching pins/Pads.</param>
        /// <param name="nonHighlightColor">The color that will be assigned to the pins/Pads that do not match.</param>
        private void HighlightComponentPins(IEnumerable<string> pinNames, Color highlightColor, Color nonHighlightColor)
        {
            // Does nothing when there is no painter or the server lacks highlight support.
            if (ModelEditor is null || ExternalForm is null)
                return;
            // Pin names are joined into one string by PinNames.ToString, and both colours are
            // converted to unsigned integers.
            ModelEditor.HighlightComponentPins(ExternalForm, global::Melnotro.Edp.UI.Utils.PinNames.ToString(pinNames), ColorToUInt(highlightColor), ColorToUInt(nonHighlightColor));
        }

        private void ShowSpecifiedPinsOnly(IEnumerable<string> pinNames)
        {
            // Does nothing when there is no painter or the server lacks highlight support.
            if (ModelEditor is null || ExternalForm is null)
                return;
            ModelEditor.ShowSpecifiedPinsOnly(ExternalForm, global::Melnotro.Edp.UI.Utils.PinNames.ToString(pinNames));
        }

        private void ShowPinsAsSelected(IEnumerable<string> pinNames)
        {
            // Does nothing when there is no painter or the server lacks highlight support.
            if (ModelEditor is null || ExternalForm is null)
                return;
            ModelEditor.ShowPinsAsSelected(ExternalForm, global::Melnotro.Edp.UI.Utils.PinNames.ToString(pinNames));
        }

        private void DrawModelPinsSelected(string modelName, string dataFilePath, IEnumerable<string> pinNames)
        {
            // Does nothing when there is no painter or the server lacks highlight support.
            if (ModelEditor is null || ExternalForm is null)
                return;
            ModelEditor.DrawModel_PinsSelected(ExternalForm, modelName, dataFilePath, global::Melnotro.Edp.UI.Utils.PinNames.ToString(pinNames));
        }

        private void RegisterListener(IModelEditorSelectionListener listener)
        {
            // Listener registration is tied to the current ExternalForm, so it has to be repeated
            // after each painter change.
            if (ModelEditor is null || ExternalForm is null)
                return;
            ModelEditor.RegisterListener(ExternalForm, listener);
        }

        /// <summary>
        /// Guards against re-entry: while an action is running, any nested call is dropped. This
        /// stops a painter selection from being copied into the collection and then echoed back to
        /// the painter through OnSelectedPinsChanged.
        /// </summary>
        private void SetSelectedPinsCheckSuppress(Action action)
        {
            if (suppressPinSelection)
                return;
            suppressPinSelection = true;
            try
            {
                action();
            }
            finally
            {
                // The flag is cleared in finally, so an exception in the action does not leave pin
                // sync blocked for good.
                suppressPinSelection = false;
            }
        }

        /// <summary>
        /// Called by the listener when the user selects pins in the painter. The string is parsed
        /// into names by PinNames.Parse, and the collection's contents are replaced.
        /// </summary>
        private void SetSelectedPins(string newSelectedPins)
        {
            if (SelectedPinsCollection is null)
                return;
            SetSelectedPinsCheckSuppress(() =>
            {
                // Clear and AddRange run inside the collection's suppress-change block and inside
                // the re-entry guard, so this update is not sent back to the painter.
                using (SelectedPinsCollection!.DeclareSuppressChangeEventsBlock())
                {
                    SelectedPinsCollection.Clear();
                    SelectedPinsCollection.AddRange(global::Melnotro.Edp.UI.Utils.PinNames.Parse(newSelectedPins));
                }
            });
        }

        /// <summary>
        /// A local change to the selected pins is sent to the painter, unless it comes from the
        /// painter itself through SetSelectedPins.
        /// </summary>
        private void OnSelectedPinsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SetSelectedPinsCheckSuppress(() =>
            {
                ShowPinsAsSelected(SelectedPinsCollection);
            });
        }

        private ObservableCollectionEx<string> SelectedPinsCollection
        {
            get => selectedPinsCollection;
            set
            {
                // Assigning the same instance is a no-op, so it is not subscribed twice.
                if (selectedPinsCollection == value)
                    return;
                if (selectedPinsCollection is not null)
                    selectedPinsCollection.CollectionChanged -= OnSelectedPinsChanged;
                selectedPinsCollection = value;
                if (selectedPinsCollection is not null)
                {
                    // A painter selection listener exists only while there is a collection to
                    // receive selections.
                    RegisterListener(new ModelEditorSelectionListener(this));
                    selectedPinsCollection.CollectionChanged += OnSelectedPinsChanged;
                }
                else
                {
                    // Unregisters the painter listener when the collection is removed.
                    RegisterListener(null);
                }
            }
        }

        /// <summary>
        /// Returns a delegate bound to the current painter and model editor. It is null when either
        /// is missing, and callers use ?.Invoke, so the configuration is silently skipped until
        /// DisplayFootPrint replays it.
        /// </summary>
        private Action<string> Configurator
        {
            get
            {
                if (ModelEditor2 is not { } modelEditor)
                    return null;
                if (ExternalForm is not { } externalForm)
                    return null;
                return config => modelEditor.Config(externalForm, config);
            }
        }

        /// <summary>
        /// Only Reset events are handled. Individual adds or removes in PinColors do not reach the
        /// painter until a Reset, the PinColors setter or a new painter attach replays the whole
        /// set.
        /// </summary>
        private void OnPinColorsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action is not NotifyCollectionChangedAction.Reset)
                return;
            // Existing pin colours are always cleared first, so a null or empty collection leaves
            // the painter with no custom colours.
            Configurator?.Invoke("ColorPins.Clear=True");
            if (PinColors is null || PinColors.Count == 0)
                return;
            // One entry per distinct colour, numbered in order of first appearance. For example,
            // pins A1 and A2 in red and B1 in blue give ColorPinsArray0 for the red names and
            // ColorPinsArray1 for the blue one.
            var colorGroups = PinColors.GroupBy(pinInfo => pinInfo.PinColor, pinInfo => pinInfo.PinName);
            var sb = new StringBuilder();
            var i = -1;
            foreach (var group in colorGroups)
            {
                if (!group.Any()) continue;
                if (sb.Length > 0)
                    sb.Append('|');
                i += 1;
                sb.Append($"ColorPinsArray{i}={ColorToUInt(group.Key)}({(global::Melnotro.Edp.UI.Utils.PinNames.ToString(group))})");
            }
            if (sb.Length > 0)
            {
                // The header is prepended only when at least one group was written.
                sb.Insert(0, "ExtendedPreviewConfig=True|");
                Configurator?.Invoke(sb.ToString());
            }
        }

        /// <summary>
        /// Changes the colors of specific pins.
        /// </summary>
        public ObservableCollectionEx<PcbFootprintPinInfo> PinColors
        {
            get => pinColors;
            set
            {
                // Assigning the same instance does nothing, so it is not subscribed twice.
                if (pinColors == value)
                    return;
                if (pinColors is not null)
                    pinColors.CollectionChanged -= OnPinColorsChanged;
                pinColors = value;
                if (pinColors is not null)
                    pinColors.CollectionChanged += OnPinColorsChanged;
                // Replays the full state, so the painter matches the new collection even when the
                // new value is null.
                OnPinColorsChanged(PinColors, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        private string LayersToStr(IEnumerable<TLayerConstant> layers)
        {
            // Writes each layer as its integer enum value, separated by commas. A null sequence
            // gives an empty string.
            return layers is not null ? string.Join(",", layers.Select(l => $"{(int)l}")) : string.Empty;
        }

        /// <summary>
        /// Always sends HiddenLayers.Clear first, so a null or empty HiddenLayers shows every
        /// layer. For example, two layers with enum values 5 and 7 give
        /// "ExtendedPreviewConfig=True|HiddenLayers.Clear=True|HiddenLayers=5,7".
        /// </summary>
        private void UpdateLayersVisibility()
        {
            var layersStr = string.Empty;
            if (HiddenLayers is not null && HiddenLayers.Length != 0)
                layersStr = "|HiddenLayers=" + LayersToStr(HiddenLayers);
            layersStr = "ExtendedPreviewConfig=True|HiddenLayers.Clear=True" + layersStr;
            Configurator?.Invoke(layersStr);
        }

        /// <summary>
        /// Always clears custom layer colours first, then sends one ColorLayersArray entry per
        /// distinct colour, listing that colour's layers. A null or empty LayersColors array only
        /// clears.
        /// </summary>
        private void UpdateLayersColors()
        {
            var layersColorsStr = string.Empty;
            if (LayersColors is not null && LayersColors.Length != 0)
            {
                // Grouping by colour means layers that share a colour are sent together. A layer
                // listed under two colours shows up in both groups.
                var layerGroups = LayersColors.GroupBy(x => x.Item2, x => x.Item1);
                var i = -1;
                foreach (var group in layerGroups)
                {
                    if (!group.Any()) continue;
                    i += 1;
                    layersColorsStr += $"|ColorLayersArray{i}={ColorToUInt(group.Key)}({LayersToStr(@group)})";
                }
            }
            layersColorsStr = "ExtendedPreviewConfig=True|ColorLayers.Clear=True" + layersColorsStr;
            Configurator?.Invoke(layersColorsStr);
        }

        #endregion

        /// <summary>
        /// Bridges the painter's selection callbacks back into this control. It holds a reference
        /// to the control for as long as the painter keeps the listener.
        /// </summary>
        private sealed class ModelEditorSelectionListener : IModelEditorSelectionListener
        {
            private readonly PcbFootprint pcbFootprint;

            public ModelEditorSelectionListener(PcbFootprint pcbFootprint)
            {
                this.pcbFootprint = pcbFootprint;
            }
            public void PinSelectionChanged(string newSelectedPins)
            {
                // Forwards to SetSelectedPins, which ignores the call when there is no
                // selected-pins collection.
                pcbFootprint.SetSelectedPins(newSelectedPins);
            }
        }

        /// <summary>
        /// Re-entry flag owned by SetSelectedPinsCheckSuppress.
        /// </summary>
        private bool suppressPinSelection;
        /// <summary>
        /// Incremented on each FootprintDataChanged; DisplayFootPrint compares it after its await.
        /// </summary>
        private int displayVersion;
        private ObservableCollectionEx<string> selectedPinsCollection;
        private ObservableCollectionEx<PcbFootprintPinInfo> pinColors;
    }
}
