#region Using

using System;
using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.Wpf;
using Melnotro.Infrastructure.Wpf;
using Melnotro.LayerStackManager.Settings;
using Melnotro.LayerStackManager.UI.Services;

#endregion

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    /// <summary>
    /// The view model of the via types settings page.
    /// </summary>
    public class ViaSpansSettingsViewModel : DocumentViewChildViewModelBase, IMainSettingsChildViewModel
    {
        #region Constants and Fields

        /// <summary>
        /// Returned by ViewId, which the settings use to name this view, so changing this string
        /// changes how settings refer to the page.
        /// </summary>
        public const String CViewId = "ViaSpansSettings";
        public const String CViewDisplayName = "Via Types";

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ViaSpansSettingsViewModel"/> class.
        /// </summary>
        /// <param name="documentViewModel">An instance of <see cref="DocumentViewModelBase" />.</param>
        public ViaSpansSettingsViewModel(DocumentViewModelBase documentViewModel)
            : base(documentViewModel)
        {
        }

        #endregion
        
        #region Properties

        /// <summary>
        /// Gets a string containing the name of the view without namespace and assembly. The view id is
        /// used when specifying the views in the settings.
        /// </summary>
        public override String ViewId => CViewId;

        /// <summary>
        /// Gets a string identifier for the associated main view.
        /// </summary>
        public String AssociatedMainViewName => nameof(StackupOptionsPageBase.ViaSpans);

        /// <summary>
        /// Gets the display name for this view.
        /// </summary>
        public override String ViewDisplayName => CViewDisplayName;

        /// <summary>
        /// Gets a string that specifies the key to use when saving the grid settings.
        /// </summary>
        public String GrigSettingsKey => "ViaSpansGrid";

        /// <summary>
        /// Read through from the document on every access, so it always reflects the current
        /// Document.LayerSchema.
        /// </summary>
        public ITypeMetadataProvider LayerSchema => Document.LayerSchema;

        #endregion

        #region Methods

        /// <summary>
        /// Creates and returns the grid settings provider instance.
        /// </summary>
        /// <returns>The newly created grid settings id provider.</returns>
        protected override IEntityGridSettingsIdProvider CreateGridSettingsProvider()
        {
            // Assumes the parent is a DocumentSettingsDialogViewModel, otherwise the cast throws.
            // The grid settings path is the dialog's base path combined with "ViaSpans", the same
            // name AssociatedMainViewName returns.
            return new LayerGridSettingsIdProvider(
                ViewModelPath.Combine(((DocumentSettingsDialogViewModel)ParentViewModel).SettingsBasePath,
                                      nameof(StackupOptionsPageBase.ViaSpans)));
        }

        #endregion
    }
}
