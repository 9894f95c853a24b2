/*
 * Lists the available version control providers, except SVN and Git, as models whose enabled flag
 * mirrors the stored preferences, and shows the settings page of whichever provider is selected.
 * Provider models are created lazily by GetProvider as SetStateControls and SetDefaultState walk
 * the provider manager's list. Load, save, reset and modified checks are all forwarded to each
 * provider's own option page. Whenever the selected provider's IsEnabled changes, system
 * notification 18 is broadcast to other listeners, such as the design repositories page.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.Extensions;
using Melnotro.Dxp.Classes.Wpf;
// using Melnotro.VersionControl.Contracts.Commands.Tasks; -- declared nowhere and nothing of it is used
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Models;
using DXP;
using RT_ClientServerInterface;
using RT_VcsInterfaces;

namespace Melnotro.VersionControl.Wpf.ViewModels
{
    public class PreferencesVersionControlViewModel : WpfOptionsForm, IPreferencesVersionControlViewModel
    {
        #region Members

        private readonly ObservableCollection<Contracts.Models.Provider> providers = new ObservableCollection<Contracts.Models.Provider>();

        private readonly IClient client;

        private readonly IVcsCommandService vcsCommandService;
        private readonly IVcsProviderManager providerManager;
        private readonly IProviderDefinitions providerDefinitions;
        private readonly IVcsPreferences vcsPreferences;
        private readonly IVersionControlOptionsFormDataManager optionsFormDataManager;
        #endregion

        #region Presentation Properties

        private IOptionsPage providerSettingsViewer;

        public IOptionsPage ProviderSettingsViewer
        {
            get { return providerSettingsViewer; }
            private set { Set(ref providerSettingsViewer, value); }
        }

        public ObservableCollection<Contracts.Models.Provider> Providers { get { return providers; } }

        private Contracts.Models.Provider selectedProvider;

        public Contracts.Models.Provider SelectedProvider
        {
            get { return selectedProvider; }
            set
            {
                // Only a change to a non-null provider subscribes to its property changes and
                // swaps the settings page; setting null leaves the previous page shown.
                if (Set(ref selectedProvider, value) && selectedProvider != null)
                {
                    selectedProvider.PropertyChanged += OnProviderPropertyChanged;

                    UpdateSettingsViewer(selectedProvider);
                }
            }
        }

        #endregion

        #region Constructor
        public PreferencesVersionControlViewModel(IClient client, IVcsCommandService vcsCommandService, IVcsProviderManager providerManager, IProviderDefinitions providerDefinitions, IVcsPreferences vcsPreferences, IVersionControlOptionsFormDataManager optionsFormDataManager)
        {
            this.client = client;
            this.vcsCommandService = vcsCommandService;
            this.vcsPreferences = vcsPreferences;

            this.providerManager = providerManager;
            this.providerDefinitions = providerDefinitions;
            this.optionsFormDataManager = optionsFormDataManager;

            Help.RegisterHelpPreference(this, "VersionControl", "ProviderSetupForm");
        }
        #endregion

        #region Utility Methods

        private void UpdateSettingsViewer(Contracts.Models.Provider provider)
        {
            ProviderSettingsViewer = provider?.OptionPage;
        }
        private void OnProviderPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IsEnabled":
                    // The broadcast happens as soon as the flag changes in the UI, before anything
                    // is saved to preferences.
                    client.BroadcastNotification(new SystemNotification(18));
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region Override Methods

        public override bool GetModified()
        {
            var isModified = false;

            foreach (var provider in Providers)
            {
                // A provider counts as modified if its enabled flag differs from the stored
                // preference or its option page reports changes. The loop stops at the first
                // modified provider.
                isModified |= provider.IsEnabled != vcsPreferences.GetProviderEnabled(provider.ProviderType);

                if (provider.OptionPage != null)
                {
                    isModified |= provider.OptionPage.GetModified();
                }

                if (isModified)
                {
                    break;
                }
            }

            return isModified;
        }

        public override void GetStateControls()
        {
            foreach (var provider in Providers)
            {
                vcsPreferences.SetProviderEnabled(provider.ProviderType, provider.IsEnabled);
                provider.OptionPage?.GetStateControls();
            }

            // Project commands are reinitialized once, after every provider's enabled flag and
            // page state has been written.
            vcsCommandService.ReinitializeProjectCommands();
        }

        public override void SetDefaultState()
        {
            // Only the providers' option pages are reset; the enabled flags keep their current
            // values.
            foreach (var provider in providerManager.Providers)
            {
                var targetProvider = GetProvider(provider.VcsProvider);
                targetProvider?.OptionPage?.SetDefaultState();
            }

        }

        public override void SetStateControls()
        {
            foreach (var provider in providerManager.Providers)
            {
                var targetProvider = GetProvider(provider.VcsProvider);

                if (targetProvider != null)
                {
                    targetProvider.IsEnabled = vcsPreferences.GetProviderEnabled(targetProvider.ProviderType);
                    targetProvider.OptionPage?.SetStateControls();
                }
            }

            // The first enabled provider is selected, otherwise the first in the list, or null if
            // the list is empty.
            SelectedProvider = Providers.FirstOrDefault(x => x.IsEnabled) ?? Providers.FirstOrDefault();
        }

        private Contracts.Models.Provider GetProvider(IVcsProvider provider)
        {
            // Lookup is by reference to the manager's provider object, so each provider gets
            // exactly one model.
            var target = Providers.FirstOrDefault(x => x.VcsProvider == provider);

            if (target == null)
            {
                var targetProvider = providerDefinitions.GetProviderByName(provider.GetName());

                // SVN and Git definitions are never turned into models, so for them this returns
                // null on every call, and the callers skip them.
                if (targetProvider.ProviderType != TProviderType.PrtSVN && targetProvider.ProviderType != TProviderType.PrtGit)
                {
                    target = new Contracts.Models.Provider(provider, targetProvider);
                    // EnabledByDefault is only an initial value; SetStateControls overwrites it
                    // with the stored preference right after creation.
                    target.IsEnabled = targetProvider.EnabledByDefault;
                    Providers.Add(target);
                }
            }
            return target;
        }

        public override int GetNotificationCode()
        {
            return 8;
        }

        protected override IOptionsFormDataManager CreateDataManager()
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
