/*
 * Edits local history settings through a bound preferences object that stays the same instance and
 * is only ever overwritten with CopyFrom. A snapshot read from the service on load and after each
 * save is compared with the edited object to tell whether anything changed. Saving and the default
 * values both come from the injected local history service.
 */
using System.Windows.Controls;
using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.Extensions;
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.VersionControl.Contracts.Interfaces;

namespace Melnotro.VersionControl.Wpf.ViewModels
{
    public class PreferencesLocalHistoryViewModel : WpfOptionsForm, IPreferencesLocalHistoryViewModel
    {
        #region Members

        private readonly IPreferencesLocalHistoryService localHistoryService;

        private readonly ILocalHistoryOptionsFormDataManager optionsFormDataManager;

        #endregion

        #region Properties

        public ILocalHistoryPreferences LocalHistoryPreferences { get; private set; }

        /// <summary>
        /// This snapshot is the baseline for GetModified. It is assigned only in SetStateControls
        /// and GetStateControls, so one of those must run before GetModified is called.
        /// </summary>
        private ILocalHistoryPreferences originLocalHistoryPreferences;

        #endregion


        #region Constructor

        public PreferencesLocalHistoryViewModel(
            IPreferencesLocalHistoryService localHistoryService,
            ILocalHistoryPreferences localHistoryPreferences,
            ILocalHistoryOptionsFormDataManager optionsFormDataManager)
        {
            this.localHistoryService = localHistoryService;
            LocalHistoryPreferences = localHistoryPreferences;
            this.optionsFormDataManager = optionsFormDataManager;

            Help.RegisterHelpPreference(this, "VersionControl", "LocalHistorySetupForm");
        }

        #endregion

        #region Override Methods

        public override int GetNotificationCode()
        {
            return 1;
        }

        /// <summary>
        /// Get the state of the user interface controls and store the data in 
        /// the application's preferences.
        /// </summary>
        public override void GetStateControls()
        {
            base.GetStateControls();

            localHistoryService.SaveSettings(LocalHistoryPreferences);
            // The snapshot is re-read after saving, so GetModified reports false until the user
            // edits again.
            originLocalHistoryPreferences = localHistoryService.GetLocalHistoryPreferences();
        }

        /// <summary>
        /// Set the frame properties to the "hard-coded" default value.
        /// Clear the controls.
        /// </summary>
        public override void SetDefaultState()
        {
            base.SetDefaultState();
            // Defaults are copied into the existing bound object rather than replacing it, and the
            // page is then marked unmodified. The snapshot is not touched, so GetModified compares
            // the defaults against the last loaded values.
            LocalHistoryPreferences.CopyFrom(localHistoryService.GetDefaultLocalHistoryPreferences());
            SetModified(false);
        }

        /// <summary>
        /// Set the state of the user interface controls from the application
        /// preferences.
        /// </summary>
        public override void SetStateControls()
        {
            base.SetStateControls();

            originLocalHistoryPreferences = localHistoryService.GetLocalHistoryPreferences();
            LocalHistoryPreferences.CopyFrom(originLocalHistoryPreferences);
        }

        // Return true if the user has changed the page's contents.
        //
        public override bool GetModified()
        {
            // Only these four settings count toward the modified state; any other field of the
            // preferences object is ignored here.
            return originLocalHistoryPreferences.AddAutoSaves != LocalHistoryPreferences.AddAutoSaves ||
                        originLocalHistoryPreferences.UseGlobalRepository !=
                        LocalHistoryPreferences.UseGlobalRepository ||
                        !originLocalHistoryPreferences.GlobalRepositoryPath.Equals(LocalHistoryPreferences.GlobalRepositoryPath) ||
                        originLocalHistoryPreferences.NumberOfDays != LocalHistoryPreferences.NumberOfDays;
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
