/*
 * Settings dialog state: after base initialization it builds a tab collection from the
 * "MainSettings" layout, then preselects the first tab whose view id begins with the id given to
 * the constructor. The tab source is created in OnAfterInitialized and released in DisposeCore, so
 * that order is required.
 */
using System;
using System.Linq;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Wpf;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    public class DocumentSettingsDialogViewModel : DocumentViewModelBase
    {
        public DocumentSettingsDialogViewModel(IDIContainer documentUIContainer, string settingsBasePath, string selectedDocumentPartViewId) : base(documentUIContainer)
        {
            this.SettingsBasePath = settingsBasePath;
            this.SelectedDocumentPartViewId = selectedDocumentPartViewId;
        }

        public string SettingsBasePath { get; }


        public ViewModelsSource Tabs { get; private set; }

        protected override void OnAfterInitialized()
        {
            base.OnAfterInitialized();

            // The getter and setter lambdas let the tab source read and change the current
            // selection through SelectedTab.
            this.Tabs = this.CreateLayoutViewModelsSource("MainSettings", () => this.SelectedTab, tab => this.SelectedTab = (IViewModel)tab);
            this.Tabs.UpdateCollection();

            // This is a prefix match, so an id "General" would also select a tab "GeneralOptions".
            // The first match in collection order wins, and with no match the selection is left
            // unchanged.
            IViewModel selectedTab = this.Tabs.Cast<IViewModel>().Where(tab => tab.ViewId.StartsWith(this.SelectedDocumentPartViewId)).FirstOrDefault();
            if (selectedTab != null)
            {
                this.SelectedTab = selectedTab;
            }
        }

        protected override void DisposeCore()
        {
            // The tab source is disposed before the base class tears down the rest of the
            // document.
            this.Tabs.Dispose();

            base.DisposeCore();
        } 

        private IViewModel selectedTab;
        public IViewModel SelectedTab
        {
            get
            {
                return this.selectedTab;
            }
            set
            {
                this.SetAndNotify(ref this.selectedTab, value);
            }
        }
    }
}
