/*
 * Backs the preferences page that lists registered design repositories, so they can be created,
 * connected, edited and removed, with the actual work done through an injected repository service.
 * SetStateControls rebuilds the two provider menus and reloads the repository list from the
 * service. GetStateControls and GetModified hand the edited list back to that service. While the
 * page is visible it is registered with the client for notifications: one code triggers a full
 * reload, and another sets a flag so that the next Initialize call re-evaluates each repository's
 * status. New repositories get a unique numbered default name and are checked against the trimmed
 * names already in the list.
 */
using System.Windows.Controls;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.Extensions;
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.VersionControl.Contracts;
// using Melnotro.VersionControl.Contracts.Commands.Tasks; -- declared nowhere and nothing of it is used
// using Melnotro.VersionControl.Contracts.Enums; -- declared nowhere and nothing of it is used
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Models;
using Melnotro.VersionControl.Wpf.Converters;
using Melnotro.VersionControl.Wpf.Properties;
using DXP;
using RT_ClientServerInterface;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using DevExpress.Mvvm.Native;
using RT_VCSFileNames;
using RT_VcsInterfaces;

namespace Melnotro.VersionControl.Wpf.ViewModels
{
    /// <summary>
    /// The nested ProviderMenuItem type is the item bound into the create and connect menus; its
    /// CommandParameter is the provider type that the command methods cast their argument back to.
    /// </summary>
    public class PreferencesDesignRepositoriesViewModel : WpfOptionsForm, IPreferencesDesignRepositoriesViewModel, INotificationHandler
    {
        private readonly IClient client;

        #region Members

        private readonly IProviderDefinitions providerDefinitions;
        private readonly IVcsPreferences vcsPreferences;
        private readonly IPreferencesRepositoryService repositoryService;
        private readonly IDesignRepositoriesOptionsFormDataManager optionsFormDataManager;
        private readonly IUIService uiService;

        /// <summary>
        /// Set by notification code 18 in HandleNotification and read only by Initialize.
        /// </summary>
        private bool needsRefresh;

        #endregion

        #region Commands

        public ICommand CreateNewCommand { get; }

        public ICommand ConnectToCommand { get; }

        public ICommand ShowPropertiesCommand { get; }

        public ICommand RemoveCommand { get; }

        #endregion

        #region Presentation Members

        /// <summary>
        /// Reassigned as a whole by FillRepositories rather than edited in place, so the view
        /// rebinds through the Set change notification.
        /// </summary>
        private ObservableItemsCollection<Repository> repositories;

        public ObservableItemsCollection<Repository> Repositories
        {
            get { return repositories; }
            private set { Set(ref repositories, value); }
        }

        private Repository selectedRepository;

        public Repository SelectedRepository
        {
            get { return selectedRepository; }
            set { Set(ref selectedRepository, value); }
        }

        public IEnumerable CreateProviderMenuItems { get; private set; }

        public IEnumerable ConnectProviderMenuItems { get; private set; }

        #endregion

        #region Constructor

        public PreferencesDesignRepositoriesViewModel(IClient client, IPreferencesRepositoryService repositoryService, IProviderDefinitions providerDefinitions, IVcsPreferences vcsPreferences, IDesignRepositoriesOptionsFormDataManager optionsFormDataManager, IUIService uiService)
        {
            this.client = client;
            this.providerDefinitions = providerDefinitions;
            this.vcsPreferences = vcsPreferences;
            this.repositoryService = repositoryService;
            this.optionsFormDataManager = optionsFormDataManager;
            this.uiService = uiService;

            CreateNewCommand = new RelayCommand<object>(CreateNewExecute);
            ConnectToCommand = new RelayCommand<object>(ConnectToExecute);
            // CanModify and CanRemove both read SelectedRepository, so whether each command is
            // enabled follows the current selection.
            ShowPropertiesCommand = new RelayCommand<object>(ShowPropertiesExecute, CanModify);
            RemoveCommand = new RelayCommand<object>(RemoveExecute, CanRemove);

            Help.RegisterHelpPreference(this, "VersionControl", "RegisteredDesignVaultsForm");

            // Notification registration follows visibility: the page subscribes to the client when
            // shown and unsubscribes when hidden, so HandleNotification only runs while the page
            // is on screen.
            VisibleChanged += (s, e) =>
                {
                    var ctl = s as PreferencesDesignRepositoriesViewModel;
                    if (ctl == null)
                    {
                        return;
                    }
                    if (ctl.Visible)
                    {
                        client.RegisterNotificationHandler(this);
                    }
                    else
                    {
                        client.UnregisterNotificationHandler(this);
                    }
                };
        }

        /// <summary>
        /// Status is recalculated only if a code 18 notification arrived earlier; otherwise this
        /// call does nothing.
        /// </summary>
        public void Initialize()
        {
            if (needsRefresh)
            {
                RecalculateStatus();
            }
        }

        #endregion

        #region Command Methods

        private bool CanModify(object obj)
        {
            return SelectedRepository != null;
        }

        /// <summary>
        /// Removal is limited to repositories whose CreateKind is ckNIL; any other kind can still
        /// be opened in the properties form but cannot be deleted here.
        /// </summary>
        private bool CanRemove(object obj)
        {
            return SelectedRepository != null && SelectedRepository.CreateKind == TCreateKind.ckNIL;
        }

        /// <summary>
        /// Only the in-memory list changes; the removal reaches the service when GetStateControls
        /// passes the list to UpdateRepositoryState.
        /// </summary>
        private void RemoveExecute(object arg)
        {
            Repositories.Remove(selectedRepository);
        }

        private void ShowPropertiesExecute(object arg)
        {
            if (SelectedRepository.GetProvider() == null)
            {
                return;
            }

            // For a repository with a non-ckNIL CreateKind and no logged-in user, this shows the
            // login UI and stops without opening the properties form, so the user has to invoke
            // the command again.
            if (SelectedRepository.CreateKind != TCreateKind.ckNIL && Edms.GetDxpServerManager().GetUserInfo() == null)
            {
                Edms.GetDxpServerManager().LoginWithUI(string.Empty);
                SelectedRepository.Refresh(); // Multi user wanted us to login, let's refresh
                return;
            }

            // The repository's own name is taken out of the existing names, so keeping its current
            // name in the form does not count as a duplicate.
            IVcsFileNames existingNames = GetExistingNames();
            existingNames.Delete(existingNames.IndexOf(SelectedRepository.Name.Trim()));

            if (SelectedRepository.RunPropertiesForm(existingNames, false))
            {
                SelectedRepository.Refresh();
            }
        }

        private void ConnectToExecute(object arg)
        {
            // The argument is the menu item's CommandParameter; casting anything other than a
            // TProviderType throws InvalidCastException.
            Repository result = AddRegisteredDesignVault((TProviderType)arg, false);

            if (result != null)
            {
                Repositories.Add(result);
                SelectedRepository = result;
            }
        }

        private void CreateNewExecute(object arg)
        {
            Repository result = AddRegisteredDesignVault((TProviderType)arg, true);

            if (result != null)
            {
                // CommitCreation reports failure through its return value: a null or empty string
                // means success. On failure the error is shown and the repository is not added.
                string error = result.CommitCreation();

                if (string.IsNullOrEmpty(error))
                {
                    Repositories.Add(result);
                    SelectedRepository = result;
                }
                else
                {
                    uiService.ShowError(error, "Error");
                }
            }
        }

        #endregion

        #region INotificationHandler

        public void HandleNotification([In, MarshalAs(UnmanagedType.Interface)] INotification argNotification)
        {
            var systemNotification = argNotification as ISystemNotification;
            // Notifications that are not ISystemNotification give a null code and are ignored.
            int? code = systemNotification?.GetCode();

            if (code.HasValue)
            {
                switch (code.Value)
                {
                    // Code 23 reloads menus and repositories at once; code 18 only marks that a
                    // status refresh is needed, and that refresh is deferred to Initialize.
                    case 23:
                        SetStateControls();
                        break;

                    case 18:
                        needsRefresh = true;
                        break;
                }
            }
        }

        public override int GetNotificationCode()
        {
            return 8;
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// Set the frame properties to the "hard-coded" default value.
        /// Clear the controls.
        /// </summary>
        public override void SetDefaultState()
        {
            Repositories.Clear();
        }

        /// <summary>
        /// Set the state of the user interface controls from the application
        /// preferences.
        /// </summary>
        public override void SetStateControls()
        {
            // The query is materialized once so that both menu queries below reuse the same
            // provider list instead of calling the service twice.
            IEnumerable<ProviderMetadata> providers = repositoryService.GetExistingProvidersMetadata().ToList();
            CreateProviderMenuItems = new ObservableCollection<ProviderMenuItem>
                (
                    from d in providers
                    select new ProviderMenuItem
                        {
                            IsEnabled = vcsPreferences.GetProviderEnabled(d.ProviderType),
                            Header = d.Id,
                            CommandParameter = d.ProviderType,
                            Command = CreateNewCommand
                        }
                    into item
                    where item.CommandParameter != TProviderType.PrtSVN && item.CommandParameter != TProviderType.PrtGit
                    select item);
            ConnectProviderMenuItems = new ObservableCollection<ProviderMenuItem>
                (
                    from d in providers
                    select new ProviderMenuItem
                        {
                            IsEnabled = vcsPreferences.GetProviderEnabled(d.ProviderType),
                            Header = d.Id,
                            CommandParameter = d.ProviderType,
                            Command = ConnectToCommand
                        }
                    into item
                    where item.CommandParameter != TProviderType.PrtSVN && item.CommandParameter != TProviderType.PrtGit
                    select item);
            // Both menu properties are auto-properties whose setters raise no change events, so
            // the view is told explicitly that they changed.
            OnPropertyChanged("CreateProviderMenuItems");
            OnPropertyChanged("ConnectProviderMenuItems");
            base.SetStateControls();
            // Repositories are reloaded after the base state; the current selection is found again
            // by name in the new list, else the first repository is selected.
            FillRepositories();
        }

        /// <summary>
        /// Get the state of the user interface controls and store the data in 
        /// the application's preferences.
        /// </summary>
        public override void GetStateControls()
        {
            // Do all the default stuff first
            base.GetStateControls();
            // The service receives the whole current list, including additions and removals made
            // since the last load.
            repositoryService.UpdateRepositoryState(Repositories);
        }

        /// <summary>
        /// Return true if the user has changed the page's contents.
        /// </summary>
        /// <returns> True if the page has been modified.</returns>
        public override bool GetModified()
        {
            // The service combines the base page's modified state with its own comparison of the
            // repository list.
            return repositoryService.GetModified(Repositories, base.GetModified());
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

        #region Private Methods

        private void FillRepositories()
        {
            Repository previous = SelectedRepository;
            Repositories = new ObservableItemsCollection<Repository>(repositoryService.GetRepositories());

            // Matching is by exact, case-sensitive name. For example, if "A" was selected and the
            // reloaded list is ["B", "A"], the new "A" object is selected; if no "A" exists, "B"
            // is selected; an empty list leaves the selection null.
            SelectedRepository = (previous == null ? null : Repositories.FirstOrDefault(x => x.Name == previous.Name))
                ?? Repositories.FirstOrDefault();
        }

        private void RecalculateStatus()
        {
            Repositories.ForEach(x => x.ReInitStatus());
        }

        private MenuItem GetMenuItem(ProviderMetadata provider)
        {
            return new MenuItem
                {
                    IsEnabled = vcsPreferences.GetProviderEnabled(provider.ProviderType),
                    Header = provider.Id,
                    CommandParameter = provider.ProviderType,
                };
        }

        /// <summary>
        /// The counter starts at 1 and goes up until no repository has the name. With
        /// "&lt;default&gt; 1" and "&lt;default&gt; 2" already present, the candidates run 1, 2, 3,
        /// and "&lt;default&gt; 3" is passed to CreateRepository. The comparison uses untrimmed
        /// names.
        /// </summary>
        private Repository AddRegisteredDesignVault(TProviderType type, bool createNew)
        {
            var i = 0;
            var newName = $"{Resources.DesignVault_DefaultRepositoryName} {++i}";

            while (Repositories.Any(x => x.Name == newName))
            {
                newName = $"{Resources.DesignVault_DefaultRepositoryName} {++i}";
            }

            return repositoryService.CreateRepository(type, GetExistingNames(), newName, createNew);
        }

        /// <summary>
        /// Names are trimmed before being added, which matches the trimmed lookup that
        /// ShowPropertiesExecute uses when it removes the selected repository's name.
        /// </summary>
        private IVcsFileNames GetExistingNames()
        {
            IVcsFileNames names = new VcsFileNames();
            Repositories.ForEach(repo => names.Add(repo.Name.Trim()));
            return names;
        }

        #endregion

        #region IPreferencesViewModel Implementation

        void IPreferencesViewModel.SetView(UserControl control)
        {
            base.SetView(control);
        }

        #endregion

        #region Classes

        /// <summary>
        /// Every property raises a change notification through Set, so a menu entry's enabled state
        /// or header can change while it is bound.
        /// </summary>
        public class ProviderMenuItem : NotifyPropertyChangedBase
        {
            #region Members

            private ICommand command;

            private TProviderType commandParameter;

            private bool isEnabled;

            private string header;

            #endregion

            #region Presentation Properties

            public ICommand Command
            {
                get { return command; }
                set { Set(ref command, value); }
            }

            public TProviderType CommandParameter
            {
                get { return commandParameter; }
                set { Set(ref commandParameter, value); }
            }

            public bool IsEnabled
            {
                get { return isEnabled; }
                set { Set(ref isEnabled, value); }
            }

            public string Header
            {
                get { return header; }
                set { Set(ref header, value); }
            }

            #endregion
        }

        #endregion
    }
}
