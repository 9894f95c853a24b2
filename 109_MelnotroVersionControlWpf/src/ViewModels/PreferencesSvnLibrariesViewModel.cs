using System.Windows.Controls;
using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.Extensions;
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.VersionControl.Contracts.Interfaces;

namespace Melnotro.VersionControl.Wpf.ViewModels
{
    /// <summary>
    /// Preferences page for versioned library options.
    /// </summary>
    public class PreferencesSvnLibrariesViewModel : WpfOptionsForm, IPreferencesSvnLibrariesViewModel
    {
        #region Members

        private readonly IPreferencesSvnLibrariesService svnLibrariesService;

        private readonly ISvnLibrariesOptionsFormDataManager optionsFormDataManager;

        #endregion

        #region Properties

        public ISvnLibrariesPreferences SvnLibrariesPreferences { get; set; }

        /// <summary>
        /// Snapshot of the stored settings used by GetModified. It is refreshed on load and after
        /// every save.
        /// </summary>
        private ISvnLibrariesPreferences originalSvnLibrariesPreferences;

        #endregion

        #region Constructor

        public PreferencesSvnLibrariesViewModel(
            IPreferencesSvnLibrariesService svnLibrariesService,
            ISvnLibrariesPreferences svnLibrariesPreferences,
            ISvnLibrariesOptionsFormDataManager optionsFormDataManager)
        {
            this.svnLibrariesService = svnLibrariesService;
            SvnLibrariesPreferences = svnLibrariesPreferences;
            this.optionsFormDataManager = optionsFormDataManager;

            Help.RegisterHelpPreference(this, "VersionControl", "SvnDbLibSetupForm");
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// Set the state of the user interface controls from the application
        /// preferences.
        /// </summary>
        public override void SetStateControls()
        {
            base.SetStateControls();

            originalSvnLibrariesPreferences = svnLibrariesService.GetSvnLibrariesPreferences();
            // Copies into the bound instance so that existing bindings keep working.
            SvnLibrariesPreferences.CopyFrom(originalSvnLibrariesPreferences);
        }

        /// <summary>
        /// Get the state of the user interface controls and store the data in 
        /// the application's preferences.
        /// </summary>
        public override void GetStateControls()
        {
            base.GetStateControls(); // Changes to preference settings are stored here

            svnLibrariesService.SaveSettings(SvnLibrariesPreferences);
            // The snapshot is re-read after saving, so GetModified reports false until the next
            // change.
            originalSvnLibrariesPreferences = svnLibrariesService.GetSvnLibrariesPreferences();
        }

        /// <summary>
        /// Set the frame properties to the "hard-coded" default value.
        /// Clear the controls.
        /// </summary>
        public override void SetDefaultState()
        {
            base.SetDefaultState();
            SvnLibrariesPreferences.CopyFrom(svnLibrariesService.GetDefaultSvnLibrariesPreferences());
        }

        // Return true if the user has changed the page's contents.
        //
        public override bool GetModified()
        {
            // Relies on the preferences type's own Equals to compare the stored snapshot with the
            // edited copy.
            return !originalSvnLibrariesPreferences.Equals(SvnLibrariesPreferences);
        }

        protected override RT_ClientServerInterface.IOptionsFormDataManager CreateDataManager()
        {
            return optionsFormDataManager;
        }

        #endregion

        #region OptionsFormPage

        public override void SetKeywords(string argCommaList)
        {
            Child.HighlightKeywords(argCommaList);
        }

        #endregion

        #region IPreferencesViewModel Implementation

        void IPreferencesViewModel.SetView(UserControl control)
        {
            base.SetView(control);
        }

        #endregion
    }
}
