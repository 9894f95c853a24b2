#pragma warning disable 1591

using System.Linq;

namespace MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyConfiguration {
    
    
    /// <summary>
    /// GlobalGeneralConfigurationViewModel
    /// </summary>
    public class GlobalGeneralConfigurationViewModel : MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyConfiguration.FormPanelViewModel, RT_ClientServerInterface.IOptionsPage {
        
        /// <summary>
        /// Kept after construction for SetDefaultState and OptionsFormDataManager; the child view
        /// model in the base call reads its own repository from PCBImportOptionsRepository.
        /// </summary>
        private MultiBoardAssembly.DocumentPanel.Services.IMultiboardAssemblyGeneralConfigRepository repository;
        
        public string Header {
            get;
        }

        /// <summary>
        /// The base receives exactly one child: a PCBImportOptionsViewModel built with a null
        /// publisher, so it never subscribes to notifications, and with autoCommitToRepository
        /// false. Each read of PCBImportOptionsRepository creates a new repository object, so the
        /// child holds its own instance.
        /// </summary>
        public GlobalGeneralConfigurationViewModel(string header, MultiBoardAssembly.DocumentPanel.Services.IMultiboardAssemblyGeneralConfigRepository repository) : 
                base(new MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardViewModelBase[] {
                        new MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyConfiguration.PCBImportOptionsViewModel(null, repository.PCBImportOptionsRepository, false)}) {
            this.Header = header;
            this.repository = repository;
        }
        
        /// <summary>
        /// Reports the inherited IsModified; the host never sets this state directly.
        /// </summary>
        public bool GetModified() {
            return this.IsModified;
        }
        
        /// <summary>
        /// The argument is ignored, so GetModified depends only on the inherited IsModified.
        /// </summary>
        public void SetModified(bool argValue) {
        }
        
        public void GetStateControls() {
        }
        
        public void SetStateControls() {
        }
        
        public int GetNotificationCode() {
            return 0;
        }
        
        /// <summary>
        /// The repository is reset before Reload so the view models re-read the default values;
        /// reloading first would leave the old values on screen.
        /// </summary>
        public void SetDefaultState() {
            this.repository.ResetToDefaults();
            this.Reload();
        }
        
        /// <summary>
        /// Runs the inherited Apply when the host posts edits; the child view model was created
        /// with autoCommitToRepository false.
        /// </summary>
        public void PostEditControls() {
            this.Apply();
        }
        
        public RT_ClientServerInterface.IOptionsFormDataManager OptionsFormDataManager() {
            return this.repository.GetOptionsFormDataManager();
        }
        
        /// <summary>
        /// Re-reads every child from its repository and always reports success.
        /// </summary>
        public bool TryApplyFormOptions() {
            this.Reload();
            return true;
        }
    }
    
    
    /// <summary>
    /// PCBImportOptionsViewModel
    /// </summary>
    public class PCBImportOptionsViewModel : MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyRepositoryViewModel<MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyConfiguration.PCBImportDataObject, MultiBoardAssembly.DocumentPanel.Services.IMultiboardAssemblyRepository<MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyConfiguration.PCBImportDataObject>>, RT_MBA.Notifications.IMBA_NotificationSubscriber {
        
        /// <summary>
        /// Fixed at construction from the resource string and shown as the group caption.
        /// </summary>
        public string Name {
            get;
        } = MultiBoardAssembly.DocumentPanel.Properties.Resources.GeneralConfiguration_PropertiesGroupPCBImportOptions;

        /// <summary>
        /// The publisher is optional; with null, as GlobalGeneralConfigurationViewModel passes, the
        /// instance receives no notifications and reloads only when asked.
        /// </summary>
        public PCBImportOptionsViewModel(RT_MBA.Notifications.IMBA_NotificationPublisher notificationPuslisher, MultiBoardAssembly.DocumentPanel.Services.IMultiboardAssemblyRepository<MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyConfiguration.PCBImportDataObject> repository, bool autoCommitToRepository=true) : 
                base(repository, autoCommitToRepository) {
            if ((notificationPuslisher != null)) {
                notificationPuslisher.Subscribe(this);
            }
        }
        
        /// <summary>
        /// Reads come straight from the current DataObject; writes go through Set with the
        /// property's own name, the same string Reload raises.
        /// </summary>
        public bool ImportFree3DBodies {
            get {
                return this.DataObject.ImportFree3DBodies;
            }
            set {
                this.Set<bool>(value, "ImportFree3DBodies");
            }
        }
        
        public bool ImportUseComponentHeightLimit {
            get {
                return this.DataObject.ImportUseComponentHeightLimit;
            }
            set {
                this.Set<bool>(value, "ImportUseComponentHeightLimit");
            }
        }
        
        /// <summary>
        /// Passed through as an int with no range check here; whatever the repository's Write
        /// accepts is what gets stored.
        /// </summary>
        public int ImportComponentHeightLimit {
            get {
                return this.DataObject.ImportComponentHeightLimit;
            }
            set {
                this.Set<int>(value, "ImportComponentHeightLimit");
            }
        }

        /// <summary>
        /// Base Reload runs first, and then PropertyChanged is raised for each exposed property so
        /// bindings pick up the re-read values. A new property must also be added to this list, or
        /// its binding keeps showing the old value after a reload.
        /// </summary>
        public override void Reload() {
            base.Reload();
            this.OnPropertyChanged("ImportFree3DBodies");
            this.OnPropertyChanged("ImportUseComponentHeightLimit");
            this.OnPropertyChanged("ImportComponentHeightLimit");
        }
        
        /// <summary>
        /// Only mbaGeneralConfigurationChanged causes a reload; every other kind is ignored. The
        /// interop attributes marshal the notification as a COM interface.
        /// </summary>
        public void ReceiveNotification([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_MBA.Notifications.IMBA_Notification argNotification) {
            if ((argNotification.GetKind() == RT_MBA.Notifications.TMBA_NotificationKind.mbaGeneralConfigurationChanged)) {
                this.Reload();
            }
        }
    }
}

namespace MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyConfiguration {
    
    
    /// <summary>
    /// ItemsCollectionViewModel`1
    /// </summary>
    public class ItemsCollectionViewModel<T> : MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardViewModelBase, MultiBoardAssembly.DocumentPanel.Contracts.IEditableViewModel where T : MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardViewModelBase {
        
        /// <summary>
        /// Created on first access to Items and then reused; it stays null until then, which Reload
        /// relies on.
        /// </summary>
        private System.ComponentModel.ICollectionView collectionView;
        
        /// <summary>
        /// Backing store for the items; SetViewModels replaces its contents, and Items exposes a
        /// view over it.
        /// </summary>
        protected Melnotro.Controls.Wpf.ObservableItemsCollection<T> Collection {
            get;
        } = new Melnotro.Controls.Wpf.ObservableItemsCollection<T>();

        public System.ComponentModel.ICollectionView Items {
            get {
                return this.GetOrCreateCollectionView();
            }
        }
        
        /// <summary>
        /// CollectionViewSource.GetDefaultView returns the default view for this collection, and
        /// the field caches it so that later calls and Reload use the same view.
        /// </summary>
        private System.ComponentModel.ICollectionView GetOrCreateCollectionView() {
            if ((this.collectionView == null)) {
                this.collectionView = System.Windows.Data.CollectionViewSource.GetDefaultView(this.Collection);
            }
            return this.collectionView;
        }
        
        /// <summary>
        /// Clears the collection and adds every item from source while the block from
        /// DeclareSuppressChangeEventsBlock is open; the block is disposed when the using ends.
        /// This is where a lazy Select passed in by callers is actually enumerated. An empty source
        /// leaves the collection empty.
        /// </summary>
        public void SetViewModels(System.Collections.Generic.IEnumerable<T> source) {
            using (this.Collection.DeclareSuppressChangeEventsBlock()) {
                this.Collection.Clear();
                foreach (T item in source) {
                    this.Collection.Add(item);
                }
            }
        }
        
        /// <summary>
        /// True when any item that implements IEditableViewModel reports IsModified. Items without
        /// that interface are skipped, and an empty collection gives false.
        /// </summary>
        public bool IsModified {
            get {
                return this.Collection.OfType<MultiBoardAssembly.DocumentPanel.Contracts.IEditableViewModel>().Any(delegate (MultiBoardAssembly.DocumentPanel.Contracts.IEditableViewModel c) {
                    return c.IsModified;
                });
            }
        }
        
        /// <summary>
        /// Reloads every item in collection order, then refreshes the view only if it was already
        /// created; the null-conditional avoids creating a view just to refresh it.
        /// </summary>
        public override void Reload() {
            foreach (T item in this.Collection) {
                item.Reload();
            }
            this.collectionView?.Refresh();
        }
        
        /// <summary>
        /// Applies only the items that implement IEditableViewModel, in collection order; other
        /// items are left untouched.
        /// </summary>
        public void Apply() {
            foreach (MultiBoardAssembly.DocumentPanel.Contracts.IEditableViewModel c in this.Collection.OfType<MultiBoardAssembly.DocumentPanel.Contracts.IEditableViewModel>()) {
                c.Apply();
            }
        }
    }
    
    
    /// <summary>
    /// PanelItemsControl
    /// </summary>
    public class PanelItemsControl : System.Windows.Controls.ItemsControl {
        
        /// <summary>
        /// Holds the item most recently passed to IsItemItsOwnContainerOverride, so
        /// GetContainerForItemOverride can pick a container type for that item.
        /// </summary>
        private object currentItem;
        
        /// <summary>
        /// Records the item and always answers false, so WPF then asks GetContainerForItemOverride
        /// for a container; that method relies on this call coming first for the same item.
        /// </summary>
        protected override bool IsItemItsOwnContainerOverride(object item) {
            this.currentItem = item;
            return false;
        }
        
        /// <summary>
        /// A PropertyGroupSeparator gets a GridSplitter with the DynamicGridRowBehaviour GridLength
        /// set to "Auto"; every other item gets a plain ContentControl.
        /// </summary>
        protected override System.Windows.DependencyObject GetContainerForItemOverride() {
            if ((this.currentItem is MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyConfiguration.PropertyGroupSeparator)) {
                System.Windows.Controls.GridSplitter result = new System.Windows.Controls.GridSplitter();
                result.SetValue(MultiBoardAssembly.DocumentPanel.Common.DynamicGridRowBehaviour.GridLengthProperty, "Auto");
                return result;
            }
            return new System.Windows.Controls.ContentControl();
        }
    }
    
    
    /// <summary>
    /// PropertyGroupSeparator
    /// </summary>
    public class PropertyGroupSeparator : MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardViewModelBase {
        
        /// <summary>
        /// A separator has no data to re-read, so reloading does nothing.
        /// </summary>
        public override void Reload() {
        }
    }
}

namespace MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyConfiguration {
    
    
    /// <summary>
    /// SectionOptionsViewModel
    /// </summary>
    public class SectionOptionsViewModel : MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyRepositoryViewModel<MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyConfiguration.SectionViewOptionsDataObject, MultiBoardAssembly.DocumentPanel.Services.IMultiboardAssemblyRepository<MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyConfiguration.SectionViewOptionsDataObject>>, RT_MBA.Notifications.IMBA_NotificationSubscriber {
        
        public string Name {
            get;
        } = MultiBoardAssembly.DocumentPanel.Properties.Resources.ViewConfiguration_PropertiesGroupSectionView;

        /// <summary>
        /// Filled by Reload with one SectionOptionsPlaneViewModel per plane repository; it is empty
        /// until the first Reload.
        /// </summary>
        public ItemsCollectionViewModel<SectionOptionsPlaneViewModel> Planes {
            get;
        } = new ItemsCollectionViewModel<SectionOptionsPlaneViewModel>();
        
        /// <summary>
        /// Unlike the other subscribers here, the publisher is subscribed without a null check, so
        /// a non-null publisher is required.
        /// </summary>
        public SectionOptionsViewModel(RT_MBA.Notifications.IMBA_NotificationPublisher notificationPuslisher, MultiBoardAssembly.DocumentPanel.Services.IMultiboardAssemblySectionViewRepository repository, bool autoCommitToRepository=true) : 
                base(repository, autoCommitToRepository) {
            notificationPuslisher.Subscribe(this);
        }
        
        /// <summary>
        /// Order matters: base Reload refreshes DataObject, the two section properties are
        /// re-announced, and then the plane list is rebuilt and each plane is reloaded.
        /// </summary>
        public override void Reload() {
            base.Reload();
            this.OnPropertyChanged("SectionViewState");
            this.OnPropertyChanged("IsInvertCuttout");
            // The cast holds because this class's constructor only accepts an
            // IMultiboardAssemblySectionViewRepository.
            MultiBoardAssembly.DocumentPanel.Services.IMultiboardAssemblySectionViewRepository repository = ((MultiBoardAssembly.DocumentPanel.Services.IMultiboardAssemblySectionViewRepository)(this.Repository));
            // Each plane repository is mapped through CreateViewModel with a factory. The factory
            // passes the parent's auto-commit setting and two callbacks, so a plane can trigger a
            // refresh of the whole list and ask how many planes are enabled.
            this.Planes.SetViewModels(repository.PlaneRepositories.Select(delegate (MultiBoardAssembly.DocumentPanel.Services.IMultiboardAssemblyRepository<MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyConfiguration.SectionViewPlaneOptionsDataObject> p) {
                        return this.CreateViewModel<MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyConfiguration.SectionOptionsPlaneViewModel>(delegate () {
                            return new MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyConfiguration.SectionOptionsPlaneViewModel(p, this.AutoCommitToRepository, this.OnSwitchSectionPlaneEnabled, this.GetActivePlanesCount);
                        });
            }));
            // Reloads every plane and refreshes the collection view so the rebuilt list is shown.
            this.Planes.Reload();
        }
        
        /// <summary>
        /// Counts enabled planes from a fresh Read on each plane repository, not from the plane
        /// view models. For example, repositories reporting enabled, disabled and enabled give 2.
        /// </summary>
        private int GetActivePlanesCount() {
            int result = 0;
            foreach (MultiBoardAssembly.DocumentPanel.Services.IMultiboardAssemblyRepository<MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyConfiguration.SectionViewPlaneOptionsDataObject> p in ((MultiBoardAssembly.DocumentPanel.Services.IMultiboardAssemblySectionViewRepository)(this.Repository)).PlaneRepositories) {
                if (p.Read().IsEnabled) {
                    result = (result + 1);
                }
            }
            return result;
        }
        
        /// <summary>
        /// Called by a plane after its IsEnabled changes. Refreshing the shared view lets every
        /// plane's CanDisable, which depends on the enabled count, be read again.
        /// </summary>
        private void OnSwitchSectionPlaneEnabled() {
            this.Planes.Items.Refresh();
        }
        
        /// <summary>
        /// Only mbaViewConfigurationChanged triggers a reload here, not the general-configuration
        /// kind the PCB and system-colour view models listen for.
        /// </summary>
        public void ReceiveNotification([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_MBA.Notifications.IMBA_Notification argNotification) {
            if ((argNotification.GetKind() == RT_MBA.Notifications.TMBA_NotificationKind.mbaViewConfigurationChanged)) {
                this.Reload();
            }
        }
        
        /// <summary>
        /// Reload raises PropertyChanged for this name, so the string passed to Set must stay equal
        /// to the property name.
        /// </summary>
        public RT_MBA.Types.TMBASectionViewState SectionViewState {
            get {
                return this.DataObject.SectionViewState;
            }
            set {
                this.Set<RT_MBA.Types.TMBASectionViewState>(value, "SectionViewState");
            }
        }
        
        public bool IsInvertCuttout {
            get {
                return this.DataObject.IsInvertCuttout;
            }
            set {
                this.Set<bool>(value, "IsInvertCuttout");
            }
        }
    }
    
    
    /// <summary>
    /// SectionOptionsPlaneViewModel
    /// </summary>
    public class SectionOptionsPlaneViewModel : MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyRepositoryViewModel<MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyConfiguration.SectionViewPlaneOptionsDataObject, MultiBoardAssembly.DocumentPanel.Services.IMultiboardAssemblyRepository<MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyConfiguration.SectionViewPlaneOptionsDataObject>> {
        
        /// <summary>
        /// Supplied by the parent section view model; CanDisable calls it on every read.
        /// </summary>
        private SectionOptionsPlaneViewModel.GetCountDelegate getActivePlanesCount;
        
        /// <summary>
        /// The no-op initializer is replaced by the constructor argument, so the IsEnabled setter
        /// calls whatever delegate was passed in.
        /// </summary>
        private readonly System.Action onSwitchEnableAction = delegate () {};

        public SectionOptionsPlaneViewModel(MultiBoardAssembly.DocumentPanel.Services.IMultiboardAssemblyRepository<MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyConfiguration.SectionViewPlaneOptionsDataObject> repository, bool autoCommitToRepository, System.Action onSwitchEnable, SectionOptionsPlaneViewModel.GetCountDelegate getActivePlanesCount) : 
                base(repository, autoCommitToRepository) {
            // The command inverts IsFlipped and can run only while the plane is enabled.
            this.ToggleFlipCommand = new Melnotro.Controls.Wpf.RelayCommand<object>((delegate (object o) {
                        this.IsFlipped = !this.IsFlipped;
            }), (delegate (object o) {
                        return this.IsEnabled;
            }));
            this.getActivePlanesCount = getActivePlanesCount;
            onSwitchEnableAction = onSwitchEnable;
        }
        
        public System.Windows.Input.ICommand ToggleFlipCommand {
            get;
        }
        
        public bool IsFlipped {
            get {
                return this.DataObject.IsFlipped;
            }
            set {
                this.Set<bool>(value, "IsFlipped");
            }
        }
        
        /// <summary>
        /// The callback runs after Set, so the list refresh it triggers sees the new enabled state.
        /// </summary>
        public bool IsEnabled {
            get {
                return this.DataObject.IsEnabled;
            }
            set {
                this.Set<bool>(value, "IsEnabled");
                this.onSwitchEnableAction();
            }
        }

        public string Name {
            get {
                return this.DataObject.Name;
            }
        }
        
        /// <summary>
        /// A plane can be switched off only when its data allows it and either another plane would
        /// stay enabled or it is already off. With two enabled planes the count is 2, so both give
        /// true. After one is disabled, the remaining enabled plane sees a count of 1 and gives
        /// false, so the last enabled plane cannot be turned off.
        /// </summary>
        public bool CanDisable {
            get {
                return (this.DataObject.CanDisable && ((this.getActivePlanesCount() > 1) || (this.IsEnabled == false)));
            }
        }
        
        /// <summary>
        /// Signature of the enabled-plane counter the parent passes in.
        /// </summary>
        public delegate int GetCountDelegate();
    }
    
    
    /// <summary>
    /// SystemColorsOptionsCollectionViewModel
    /// </summary>
    public class SystemColorsOptionsCollectionViewModel : MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyConfiguration.ItemsCollectionViewModel<MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyConfiguration.SystemColorOptionViewModel>, RT_MBA.Notifications.IMBA_NotificationSubscriber {
        
        /// <summary>
        /// Enumerated again on every Reload, so it must be re-enumerable.
        /// </summary>
        private readonly System.Collections.Generic.IEnumerable<MultiBoardAssembly.DocumentPanel.Services.IMultiboardAssemblyRepository<MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyConfiguration.SystemColorDataObject>> repositories;
        
        /// <summary>
        /// Handed to every SystemColorOptionViewModel built in Reload.
        /// </summary>
        protected bool AutoCommitToRepository {
            get;
        }
        
        public string Name {
            get;
        } = MultiBoardAssembly.DocumentPanel.Properties.Resources.ViewConfiguration_PropertiesGroupSystemColors;
        
        /// <summary>
        /// The publisher is optional; with null, the collection refreshes only when Reload is
        /// called directly.
        /// </summary>
        public SystemColorsOptionsCollectionViewModel(RT_MBA.Notifications.IMBA_NotificationPublisher notificationPuslisher, System.Collections.Generic.IEnumerable<MultiBoardAssembly.DocumentPanel.Services.IMultiboardAssemblyRepository<MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyConfiguration.SystemColorDataObject>> repositories, bool autoCommitToRepository=true) {
            this.repositories = repositories;
            this.AutoCommitToRepository = autoCommitToRepository;
            if ((notificationPuslisher != null)) {
                notificationPuslisher.Subscribe(this);
            }
        }
        
        /// <summary>
        /// Rebuilds the item list through SetViewModels, creating each colour view model via
        /// CreateViewModel with this collection's auto-commit setting. Each new
        /// SystemColorOptionViewModel reloads itself in its constructor.
        /// </summary>
        public override void Reload() {
            this.SetViewModels(this.repositories.Select(delegate (MultiBoardAssembly.DocumentPanel.Services.IMultiboardAssemblyRepository<MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyConfiguration.SystemColorDataObject> c) {
                        return this.CreateViewModel<MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyConfiguration.SystemColorOptionViewModel>(delegate () {
                            return new MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyConfiguration.SystemColorOptionViewModel(c, this.AutoCommitToRepository);
                        });
            }));
        }
        
        /// <summary>
        /// Reloads only on mbaGeneralConfigurationChanged; other kinds are ignored.
        /// </summary>
        public void ReceiveNotification([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_MBA.Notifications.IMBA_Notification argNotification) {
            if ((argNotification.GetKind() == RT_MBA.Notifications.TMBA_NotificationKind.mbaGeneralConfigurationChanged)) {
                this.Reload();
            }
        }
    }
    
    
    /// <summary>
    /// SystemColorsOptionsCollectionDefaultPrimitivesViewModel
    /// </summary>
    public class SystemColorsOptionsCollectionDefaultPrimitivesViewModel : MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyConfiguration.SystemColorsOptionsCollectionViewModel {
        
        /// <summary>
        /// Always passes autoCommitToRepository false; callers cannot choose it.
        /// </summary>
        public SystemColorsOptionsCollectionDefaultPrimitivesViewModel(RT_MBA.Notifications.IMBA_NotificationPublisher notificationPuslisher, System.Collections.Generic.IEnumerable<MultiBoardAssembly.DocumentPanel.Services.IMultiboardAssemblyRepository<MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyConfiguration.SystemColorDataObject>> repositories) : 
                base(notificationPuslisher, repositories, false) {
        }
    }
    
    
    /// <summary>
    /// ConfigurationViewModel
    /// </summary>
    public class ConfigurationViewModel : MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyConfiguration.FormPanelViewModel {
        
        public MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyConfiguration.SectionOptionsViewModel SectionOptionsViewModel {
            get;
        }
        
        public MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyConfiguration.SystemColorsOptionsCollectionViewModel SystemColorsOptionsCollectionViewModel {
            get;
        }
        
        public MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyConfiguration.Document3DOptionsViewModel Document3DOptionsViewModel {
            get;
        }
        
        /// <summary>
        /// The base starts with no children because they need the publisher and repository. All
        /// three are created with auto-commit on and then installed with SetViewModels, whose order
        /// (section, system colours, 3D) is the display order. The colour list gets a MinHeight of
        /// 190 and the search box is shown.
        /// </summary>
        public ConfigurationViewModel(RT_MBA.Notifications.IMBA_NotificationPublisher notificationPublisher, MultiBoardAssembly.DocumentPanel.Services.IMultiboardAssemblyDocumentRepository repository) : 
                base(new MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardViewModelBase[0]) {
            this.SectionOptionsViewModel = new MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyConfiguration.SectionOptionsViewModel(notificationPublisher, repository.SectionViewOptionsRepository, true);
            this.SystemColorsOptionsCollectionViewModel = new MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyConfiguration.SystemColorsOptionsCollectionViewModel(notificationPublisher, repository.SystemColorsRepositories, true) {
                    MinHeight = 190D};
            this.Document3DOptionsViewModel = new MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyConfiguration.Document3DOptionsViewModel(notificationPublisher, repository.View3DOptionsRepository, true);
            this.SetViewModels(new MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardViewModelBase[] {
                        this.SectionOptionsViewModel, this.SystemColorsOptionsCollectionViewModel, this.Document3DOptionsViewModel});
            this.IsSearchVisible = true;
        }
    }
    
    
    /// <summary>
    /// GlobalConfigurationViewModel
    /// </summary>
    public class GlobalConfigurationViewModel : MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyConfiguration.FormPanelViewModel, RT_ClientServerInterface.IOptionsPage {
        
        /// <summary>
        /// Kept for resetting to defaults and for OptionsFormDataManager.
        /// </summary>
        private MultiBoardAssembly.DocumentPanel.Services.IMultiboardAssemblyDocumentRepository repository;
        
        public string Header {
            get;
        }

        /// <summary>
        /// Both children are created with a null publisher and auto-commit off, so they change only
        /// through Reload, SetDefaultState or Apply from this page.
        /// </summary>
        public GlobalConfigurationViewModel(string header, MultiBoardAssembly.DocumentPanel.Services.IMultiboardAssemblyDocumentRepository repository) : 
                base(new MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardViewModelBase[] {
                        new MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyConfiguration.SystemColorsOptionsCollectionDefaultPrimitivesViewModel(null, repository.SystemColorsRepositories),
                        new MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyConfiguration.Document3DOptionsViewModel(null, repository.View3DOptionsRepository, false)}) {
            this.Header = header;
            this.repository = repository;
        }
        
        /// <summary>
        /// Reports the inherited IsModified, which covers both children.
        /// </summary>
        public bool GetModified() {
            return this.IsModified;
        }
        
        /// <summary>
        /// The argument is ignored; GetModified depends only on the inherited IsModified.
        /// </summary>
        public void SetModified(bool argValue) {
        }
        
        public void GetStateControls() {
        }
        
        public void SetStateControls() {
        }
        
        public int GetNotificationCode() {
            return 0;
        }
        
        /// <summary>
        /// Resetting the repository before Reload makes both children show the defaults.
        /// </summary>
        public void SetDefaultState() {
            this.repository.ResetToDefaults();
            this.Reload();
        }
        
        /// <summary>
        /// Commits pending edits from both children through the inherited Apply.
        /// </summary>
        public void PostEditControls() {
            this.Apply();
        }
        
        public RT_ClientServerInterface.IOptionsFormDataManager OptionsFormDataManager() {
            return this.repository.GetOptionsFormDataManager();
        }
        
        /// <summary>
        /// Re-reads both children and always reports success.
        /// </summary>
        public bool TryApplyFormOptions() {
            this.Reload();
            return true;
        }
    }
    
    
    /// <summary>
    /// SystemColorOptionViewModel
    /// </summary>
    public class SystemColorOptionViewModel : MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyRepositoryViewModel<MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyConfiguration.SystemColorDataObject, MultiBoardAssembly.DocumentPanel.Services.IMultiboardAssemblyRepository<MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyConfiguration.SystemColorDataObject>> {

        public bool IsChecked {
            get {
                return this.DataObject.IsChecked;
            }
            set {
                this.Set<bool>(value, "IsChecked");
            }
        }
        
        public bool IsEnabled {
            get {
                return this.DataObject.IsEnabled;
            }
            set {
                this.Set<bool>(value, "IsEnabled");
            }
        }
        
        public string Name {
            get {
                return this.DataObject.Name;
            }
        }
        
        /// <summary>
        /// Held as an unsigned integer and passed through unchanged between the view and the
        /// repository.
        /// </summary>
        public uint Color {
            get {
                return this.DataObject.Color;
            }
            set {
                this.Set<uint>(value, "Color");
            }
        }
        
        public uint Color2 {
            get {
                return this.DataObject.Color2;
            }
            set {
                this.Set<uint>(value, "Color2");
            }
        }
        
        /// <summary>
        /// Derived from IsSingleColor: true only when the option has two colours, which shows the
        /// Color2 editor.
        /// </summary>
        public bool ShowColor2 {
            get {
                return (this.DataObject.IsSingleColor == false);
            }
        }

        /// <summary>
        /// Calls Reload right away so the properties read from repository data as soon as the
        /// object exists.
        /// </summary>
        public SystemColorOptionViewModel(MultiBoardAssembly.DocumentPanel.Services.IMultiboardAssemblyRepository<MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyConfiguration.SystemColorDataObject> repository, bool autoCommitToRepository) : 
                base(repository, autoCommitToRepository) {
            this.Reload();
        }
    }
}

namespace MultiBoardAssembly.DocumentPanel.Services {
    
    
    /// <summary>
    /// MultiboardAssemblyCommandService
    /// </summary>
    public class MultiboardAssemblyCommandService {
        
        /// <summary>
        /// Name used to look up the server module on every command call.
        /// </summary>
        private const string CommandServerName = "MultiBoardAssembly";
        
        /// <summary>
        /// Name of the document view that commands are run against.
        /// </summary>
        private const string EditorViewName = "MBAEditor";

        /// <summary>
        /// Set once by the constructor; GetServerView uses it on every call.
        /// </summary>
        private RT_MBA.IMBA_ServerDocument serverDocument;

        /// <summary>
        /// Looks up the module by name on each call. It throws if no module has that name or the
        /// one found is not an IMBA_ServerModule.
        /// </summary>
        private RT_MBA.IMBA_ServerModule GetServerModule() {
            RT_MBA.IMBA_ServerModule result = (DXP.GlobalVars.Client.GetServerModuleByName(CommandServerName) as RT_MBA.IMBA_ServerModule);
            if ((result == null)) {
                throw new System.Exception("Unable to retrieve MultiboardAssembly server module");
            }
            return result;
        }
        
        /// <summary>
        /// Throws when the document has no view with EditorViewName, so every command call requires
        /// the editor view to exist.
        /// </summary>
        private RT_ClientServerInterface.IServerDocumentView GetServerView() {
            RT_ClientServerInterface.IServerDocumentView result = this.serverDocument.GetViewByName(EditorViewName);
            if ((result == null)) {
                throw new System.Exception("Unable to retrieve main MultiboardAssembly view");
            }
            return result;
        }
        
        public MultiboardAssemblyCommandService(RT_MBA.IMBA_ServerDocument serverDocument) {
            this.serverDocument = serverDocument;
        }
        
        /// <summary>
        /// Resolves the module and view, then launches the command. The parameters are wrapped in a
        /// StringBuilder and passed along with their length.
        /// </summary>
        public void RunCommand(string commandName, string commandParams) {
            RT_MBA.IMBA_ServerModule serverModule = this.GetServerModule();
            RT_ClientServerInterface.IServerDocumentView serverView = this.GetServerView();
            System.Text.StringBuilder inputCommandParams = new System.Text.StringBuilder(commandParams);
            serverModule.GetCommandLauncher().LaunchCommand(new System.Text.StringBuilder(commandName), inputCommandParams, inputCommandParams.Length, serverView);
        }
        
        /// <summary>
        /// The three flags start false and are filled in by the launcher through ref, and the
        /// caption is written into its buffer. The tooltip buffer is filled but not returned. The
        /// launcher's ref order is enabled, checked, visible, while the CommandState constructor
        /// takes enabled, visible, checked, and the arguments are mapped to match.
        /// </summary>
        public MultiboardAssemblyCommandService.CommandState GetCommandState(string commandName, string commandParams) {
            RT_MBA.IMBA_ServerModule serverModule = this.GetServerModule();
            RT_ClientServerInterface.IServerDocumentView serverView = this.GetServerView();
            System.Text.StringBuilder inputCommandParams = new System.Text.StringBuilder(commandParams);
            bool cmdEnabled = false;
            bool cmdChecked = false;
            bool cmdVisible = false;
            System.Text.StringBuilder cmdCaption = new System.Text.StringBuilder();
            System.Text.StringBuilder tooltip = new System.Text.StringBuilder();
            serverModule.GetCommandLauncher().GetCommandState(new System.Text.StringBuilder(commandName), inputCommandParams, serverView, ref cmdEnabled, ref cmdChecked, ref cmdVisible, cmdCaption, tooltip);
            return new MultiBoardAssembly.DocumentPanel.Services.MultiboardAssemblyCommandService.CommandState(cmdEnabled, cmdVisible, cmdChecked, cmdCaption.ToString());
        }
        
        /// <summary>
        /// Read-only snapshot of one command's state at the time GetCommandState ran.
        /// </summary>
        public class CommandState {
            
            public bool Enabled {
                get;
            }

            public bool Visible {
                get;
            }

            public bool Checked {
                get;
            }

            public string Caption {
                get;
            }
            
            public CommandState(bool cmdEnabled, bool cmdVisible, bool cmdChecked, string cmdCaption) {
                this.Enabled = cmdEnabled;
                this.Visible = cmdVisible;
                this.Checked = cmdChecked;
                this.Caption = cmdCaption;
            }
        }
    }
    
    
    /// <summary>
    /// MefCompositionService
    /// </summary>
    [System.ComponentModel.Composition.ExportAttribute(typeof(IComponentCompositionService))]
    public class MefCompositionService : MultiBoardAssembly.DocumentPanel.Services.IComponentCompositionService {
        
        /// <summary>
        /// Supplied by MEF through the importing constructor; both Resolve overloads read exports
        /// from it.
        /// </summary>
        private System.ComponentModel.Composition.Hosting.CompositionContainer compositionContainer;
        
        [System.ComponentModel.Composition.ImportingConstructorAttribute()]
        public MefCompositionService([System.ComponentModel.Composition.Import()] System.ComponentModel.Composition.Hosting.CompositionContainer compositionContainer) {
            this.compositionContainer = compositionContainer;
        }
        
        /// <summary>
        /// GetExportedValue throws unless exactly one export matches T.
        /// </summary>
        public T Resolve<T>() {
            return this.compositionContainer.GetExportedValue<T>();
        }
        
        /// <summary>
        /// Same as Resolve&lt;T&gt;, but matches on the given contract name as well as T.
        /// </summary>
        public T Resolve<T>(string contractName) {
            return this.compositionContainer.GetExportedValue<T>(contractName);
        }
    }
    
    
    /// <summary>
    /// MultiBoardPanelFactoryService
    /// </summary>
    [System.ComponentModel.Composition.ExportAttribute(typeof(RT_MBA.IMultiboardAssemblyPanelFactory))]
    public class MultiBoardPanelFactoryService : RT_MBA.IMultiboardAssemblyPanelFactory {

        public RT_ClientServerInterface.IServerView GetTreeViewPanel() {
            return null;
        }
    }
    
    
    /// <summary>
    /// PropertyAccessorService
    /// </summary>
    [System.ComponentModel.Composition.ExportAttribute(typeof(IPropertyAccessorService))]
    public class PropertyAccessorService : MultiBoardAssembly.DocumentPanel.Services.IPropertyAccessorService {
        
        /// <summary>
        /// Getter delegates grouped first by data object type, then by property name.
        /// </summary>
        private System.Collections.Generic.Dictionary<System.Type, System.Collections.Generic.Dictionary<string, System.Delegate>> getters = new System.Collections.Generic.Dictionary<System.Type, System.Collections.Generic.Dictionary<string, System.Delegate>>();
        
        /// <summary>
        /// Setter delegates with the same layout as getters.
        /// </summary>
        private System.Collections.Generic.Dictionary<System.Type, System.Collections.Generic.Dictionary<string, System.Delegate>> setters = new System.Collections.Generic.Dictionary<System.Type, System.Collections.Generic.Dictionary<string, System.Delegate>>();
        
        /// <summary>
        /// Looks up the setter in the per-type dictionary. When the name is not there, it builds an
        /// open-instance delegate from the public property's set accessor. If no public property
        /// with a setter has that name, info is null and CreateDelegate throws; TValue must match
        /// the property type.
        /// </summary>
        public System.Action<TDataObject, TValue> GetPropertySetter<TDataObject, TValue>(string propertyName) {
            System.Type dataObjectType = typeof(TDataObject);
            System.Collections.Generic.Dictionary<string, System.Delegate> methods = this.GetPropertiesDelegates<TDataObject>(this.setters);
            System.Action<TDataObject, TValue> action = null;
            if ((methods.ContainsKey(propertyName) == false)) {
                System.Reflection.MethodInfo info = dataObjectType.GetProperty(propertyName)?.GetSetMethod();
                action = ((System.Action<TDataObject, TValue>)(System.Delegate.CreateDelegate(typeof(System.Action<TDataObject, TValue>), info)));
            }
            else {
                action = ((System.Action<TDataObject, TValue>)(methods[propertyName]));
            }
            return action;
        }
        
        /// <summary>
        /// Works like GetPropertySetter, but uses the property's get accessor and returns a Func.
        /// </summary>
        public System.Func<TDataObject, TValue> GetPropertyGetter<TDataObject, TValue>(string propertyName) {
            System.Type dataObjectType = typeof(TDataObject);
            System.Collections.Generic.Dictionary<string, System.Delegate> methods = this.GetPropertiesDelegates<TDataObject>(this.getters);
            System.Func<TDataObject, TValue> func = null;
            if ((methods.ContainsKey(propertyName) == false)) {
                System.Reflection.MethodInfo info = dataObjectType.GetProperty(propertyName)?.GetGetMethod();
                func = ((System.Func<TDataObject, TValue>)(System.Delegate.CreateDelegate(typeof(System.Func<TDataObject, TValue>), info)));
            }
            else {
                func = ((System.Func<TDataObject, TValue>)(methods[propertyName]));
            }
            return func;
        }
        
        /// <summary>
        /// Returns the name-to-delegate dictionary for TDataObject, creating and registering an
        /// empty one the first time a type is requested.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, System.Delegate> GetPropertiesDelegates<TDataObject>(System.Collections.Generic.Dictionary<System.Type, System.Collections.Generic.Dictionary<string, System.Delegate>> typeDelegates) {
            System.Type dataObjectType = typeof(TDataObject);
            System.Collections.Generic.Dictionary<string, System.Delegate> delegatesByName = null;
            if (typeDelegates.ContainsKey(dataObjectType)) {
                return typeDelegates[dataObjectType];
            }
            delegatesByName = new System.Collections.Generic.Dictionary<string, System.Delegate>();
            typeDelegates[dataObjectType] = delegatesByName;
            return delegatesByName;
        }
    }
}

namespace MultiBoardAssembly.DocumentPanel.Services.MultiboardAssemblyConfiguration {
    
    
    /// <summary>
    /// MultiboardAssembly3DViewRepository
    /// </summary>
    public class MultiboardAssembly3DViewRepository : MultiBoardAssembly.DocumentPanel.Services.MultiboardAssemblyConfiguration.MultiboardAssemblyRepositoryBase<MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyConfiguration.View3DOptionsDataObject, RT_MBA.ViewConfiguration.IMBA_View3DOptions> {

        public MultiboardAssembly3DViewRepository(RT_MBA.ViewConfiguration.IMBA_View3DOptions source) : 
                base(source) {
        }

        /// <summary>
        /// Only ProjectionType travels through this repository; each Read returns a new data object
        /// holding it.
        /// </summary>
        public override MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyConfiguration.View3DOptionsDataObject Read() {
            return new MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyConfiguration.View3DOptionsDataObject() {
                    ProjectionType = this.Source.GetState_ProjectionType()};
        }
        
        /// <summary>
        /// Writes back only ProjectionType; other fields of dataObject are ignored.
        /// </summary>
        public override void Write(MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyConfiguration.View3DOptionsDataObject dataObject) {
            this.Source.SetState_ProjectionType(dataObject.ProjectionType);
        }
    }
    
    
    /// <summary>
    /// MultiboardAssemblyGeneralConfigRepository
    /// </summary>
    public class MultiboardAssemblyGeneralConfigRepository : MultiBoardAssembly.DocumentPanel.Services.IMultiboardAssemblyGeneralConfigRepository {
        
        /// <summary>
        /// All three members delegate to this server-side configuration object.
        /// </summary>
        private readonly RT_MBA.GeneralConfiguration.IMBA_GeneralConfiguration source;
        
        public MultiboardAssemblyGeneralConfigRepository(RT_MBA.GeneralConfiguration.IMBA_GeneralConfiguration source) {
            this.source = source;
        }
        
        /// <summary>
        /// Builds a new PCB import repository on every access, wrapping whatever
        /// GetState_PCBImportOptions returns at that moment.
        /// </summary>
        public MultiBoardAssembly.DocumentPanel.Services.IMultiboardAssemblyRepository<MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyConfiguration.PCBImportDataObject> PCBImportOptionsRepository {
            get {
                return new MultiBoardAssembly.DocumentPanel.Services.MultiboardAssemblyConfiguration.MultiboardAssemblyPCBImportRepository(this.source.GetState_PCBImportOptions());
            }
        }
        
        /// <summary>
        /// Resets on the server side only; the view models must be reloaded afterwards, as
        /// SetDefaultState does.
        /// </summary>
        public void ResetToDefaults() {
            this.source.ResetToDefaults();
        }
        
        public RT_ClientServerInterface.IOptionsFormDataManager GetOptionsFormDataManager() {
            return this.source.GetState_OptionsFormDataManager();
        }
    }
    
    
    /// <summary>
    /// MultiboardAssemblyPCBImportRepository
    /// </summary>
    public class MultiboardAssemblyPCBImportRepository : MultiBoardAssembly.DocumentPanel.Services.MultiboardAssemblyConfiguration.MultiboardAssemblyRepositoryBase<MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyConfiguration.PCBImportDataObject, RT_MBA.GeneralConfiguration.IMBA_PCBImportOptions> {

        public MultiboardAssemblyPCBImportRepository(RT_MBA.GeneralConfiguration.IMBA_PCBImportOptions source) : 
                base(source) {
        }

        /// <summary>
        /// Copies the three PCB import settings into a new data object on each call, so earlier
        /// results do not change with the server state.
        /// </summary>
        public override MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyConfiguration.PCBImportDataObject Read() {
            return new MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyConfiguration.PCBImportDataObject() {
                    ImportFree3DBodies = this.Source.GetState_ImportFree3DBodies(), ImportUseComponentHeightLimit = this.Source.GetState_ImportUseComponentHeightLimit(), ImportComponentHeightLimit = this.Source.GetState_ImportComponentHeightLimit()};
        }
        
        /// <summary>
        /// Pushes all three settings back in the order free 3D bodies, use height limit, height
        /// limit, whether or not they changed.
        /// </summary>
        public override void Write(MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyConfiguration.PCBImportDataObject dataObject) {
            this.Source.SetState_ImportFree3DBodies(dataObject.ImportFree3DBodies);
            this.Source.SetState_ImportUseComponentHeightLimit(dataObject.ImportUseComponentHeightLimit);
            this.Source.SetState_ImportComponentHeightLimit(dataObject.ImportComponentHeightLimit);
        }
    }
}
#pragma warning restore 1591
