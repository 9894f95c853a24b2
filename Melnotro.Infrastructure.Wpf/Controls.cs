using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Data;
using Melnotro.Infrastructure.Messaging;
using Melnotro.Infrastructure.Settings;
using Melnotro.Infrastructure.Transactions;
using Melnotro.Infrastructure.UndoRedo;
using Melnotro.Infrastructure.Validation;
using Melnotro.Infrastructure.Wpf.Composition;

namespace Melnotro.Infrastructure.Wpf
{
    /// <summary>
    /// A view that makes its own view model: once it sits under a container (UIContainer.DIContainer)
    /// and has no data context, it resolves ExpectedVMType with the given constructor overrides.
    /// </summary>
    public class DIView : UserControl, IView
    {
        private IDisposable createdViewModel;

        public DIView()
        {
            DependencyPropertyDescriptor.FromProperty(UIContainer.DIContainerProperty, typeof(DIView)).AddValueChanged(this, (s, e) => EnsureViewModel());
            Loaded += (s, e) => EnsureViewModel();
            Unloaded += (s, e) => ReleaseViewModel();
        }

        /// <summary>The type of view model the view makes for itself; null when it is given one.</summary>
        public Type ExpectedVMType { get; set; }

        public CtorParameterOverride[] VMCtorParameterOverrides { get; set; }

        public IDIContainer Container => UIContainer.GetDIContainer(this);

        /// <summary>The UI service of the view's container.</summary>
        public IUIService UIService => Container?.TryResolve<IUIService>();

        /// <summary>The undo recorder of the view's container.</summary>
        public IUndoRecorder UndoRecorder => Container?.TryResolve<IUndoRecorder>();

        private void EnsureViewModel()
        {
            var container = Container;
            if (ExpectedVMType == null || container == null || (DataContext != null && ExpectedVMType.IsInstanceOfType(DataContext)))
                return;
            var factory = container.TryResolve<IUIService>()?.ViewModelFactory ?? new ViewModelFactory(container);
            var viewModel = factory.Create(ExpectedVMType, VMCtorParameterOverrides ?? new CtorParameterOverride[0]);
            createdViewModel = viewModel as IDisposable;
            DataContext = viewModel;
        }

        private void ReleaseViewModel()
        {
            if (createdViewModel == null || !ReferenceEquals(DataContext, createdViewModel))
                return;
            DataContext = null;
            createdViewModel.Dispose();
            createdViewModel = null;
        }
    }
}

namespace Melnotro.Infrastructure.Wpf.Controls
{
    /// <summary>Marks a property a DIControl fills from its container; required ones must resolve before it runs.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DependencyInjectionAttribute : Attribute
    {
        public DependencyInjectionAttribute(bool isRequired = false)
        {
            IsRequired = isRequired;
        }

        public bool IsRequired { get; }
    }

    /// <summary>
    /// A control that takes its services from the container of the visual tree. It runs (listens to
    /// messages and shows its model) while it is loaded and its dependencies are there; its settings
    /// are kept in a section of the settings data source.
    /// </summary>
    public abstract class DIControl : Control, IView
    {
        private readonly NestedScopeManager<NestedScope> updateScopes = new NestedScopeManager<NestedScope>(null, null, null, null, null);
        private readonly NestedScopeManager<NestedScope> settingsScopes;
        private object settings;
        private ObjectGraphTracker settingsTracker;
        private ValidationManager validationManager;

        protected DIControl()
        {
            settingsScopes = new NestedScopeManager<NestedScope>(scope => SaveSettings(), null, null, null, null);
            DependencyPropertyDescriptor.FromProperty(UIContainer.DIContainerProperty, typeof(DIControl)).AddValueChanged(this, (s, e) => OnContainerChanged());
            Loaded += (s, e) => TryStart();
            Unloaded += (s, e) => Stop();
        }

        public IDIContainer Container => UIContainer.GetDIContainer(this);

        public IUIService UIService { get; private set; }

        public IMessenger Messenger { get; private set; }

        public IUndoRecorder UndoRecorder { get; private set; }

        protected ISettingsDataSource SettingsDataSource { get; private set; }

        public bool IsRunning { get; private set; }

        public ValidationManager ValidationManager => validationManager ?? (validationManager = new ValidationManager(GetOverallValidationResult, OnValidationResultUpdated));

        /// <summary>The control's settings: the data of its settings section, or the defaults.</summary>
        public object Settings => settings ?? (settings = CreateDefaultSettings());

        protected virtual Type RequiredSettingsType => null;

        protected virtual object CreateDefaultSettings() => RequiredSettingsType == null ? null : Activator.CreateInstance(RequiredSettingsType);

        protected virtual SettingsSectionId? SettingsSectionId => null;

        /// <summary>Tracks changes of the settings; null tracks none.</summary>
        protected virtual ObjectGraphTracker CreateSettingsTracker() => null;

        /// <summary>Writes the settings to their section.</summary>
        public void SaveSettings()
        {
            if (SettingsDataSource == null || SettingsSectionId == null || RequiredSettingsType == null || settings == null)
                return;
            var sectionType = typeof(SettingsSection<>).MakeGenericType(RequiredSettingsType);
            var section = Activator.CreateInstance(sectionType, SettingsSectionId.Value);
            sectionType.GetProperty("Data").SetValue(section, settings);
            typeof(ISettingsDataSource).GetMethod(nameof(ISettingsDataSource.UpdateSection)).MakeGenericMethod(RequiredSettingsType)
                .Invoke(SettingsDataSource, new[] { section });
            SettingsDataSource.CommitChanges();
        }

        protected virtual void OnSettingsInstanceChanged()
        {
        }

        protected virtual bool CheckDependenciesSatisfiedCore()
        {
            foreach (var property in InjectedProperties())
                if (property.GetCustomAttribute<DependencyInjectionAttribute>().IsRequired && property.GetValue(this) == null)
                    return false;
            return true;
        }

        protected virtual void SubscribeMessenger()
        {
        }

        protected virtual void UnsubscribeMessenger()
        {
        }

        protected virtual void OnStartRunning()
        {
        }

        /// <summary>Subscribes to objects outside the container (sources set on the control) while it runs.</summary>
        protected virtual void OnAttachExternals()
        {
        }

        protected virtual void OnDetachExternals()
        {
        }

        protected virtual void OnStopRunning()
        {
        }

        public void UpdateFromSource()
        {
            if (!IsRunning)
                return;
            using (NewUpdateFromSourceScope())
                UpdateFromSourceCore();
        }

        /// <summary>True while the control takes values from its model.</summary>
        public bool IsUpdatingFromSource => updateScopes.IsInScope;

        protected NestedScope NewUpdateFromSourceScope() => updateScopes.NewScope(this);

        /// <summary>Groups changes of the settings; when the outermost scope closes the settings are saved.</summary>
        protected NestedScope NewUpdateSettingsScope() => settingsScopes.NewScope(this);

        /// <summary>Reads the settings from their section again.</summary>
        protected void UpdateSettingsFromSource() => LoadSettings();

        /// <summary>Changes the model as one undo step behind the UI service's exception barrier, then shows the model again.</summary>
        protected void UpdateSource(string actionName, Action updateAction, Action<Exception> onErrorAction = null, bool skipUndoRecord = false)
        {
            Action run = () =>
            {
                if (skipUndoRecord || UndoRecorder == null)
                {
                    updateAction();
                }
                else
                {
                    using (var undo = UndoRecorder.BeginScope(actionName))
                    {
                        updateAction();
                        undo.Complete();
                    }
                }
                UpdateFromSource();
            };
            if (UIService != null)
                UIService.ExceptionBarrier(run, actionName, this, onErrorAction);
            else
                run();
        }

        /// <summary>Validates again and tells the control.</summary>
        public void Validate() => ValidationManager.UpdateOverallValidationResult();

        /// <summary>
        /// A property the control depends on changed: it starts when its dependencies are now
        /// there, stops when they are gone, else shows its model again.
        /// </summary>
        protected virtual void OnEnvironmentChanged()
        {
            if (!IsRunning)
            {
                TryStart();
            }
            else if (!CheckDependenciesSatisfiedCore())
            {
                Stop();
            }
            else
            {
                UpdateFromSource();
            }
        }

        protected virtual void UpdateFromSourceCore()
        {
        }

        protected virtual IValidationResult ValidateCore() => null;

        protected virtual IValidationResult GetOverallValidationResult() => ValidateCore() ?? new Melnotro.Infrastructure.Validation.ValidationResult(this);

        protected virtual void OnValidationResultUpdated()
        {
        }

        private void OnContainerChanged()
        {
            Stop();
            var container = Container;
            UIService = container?.TryResolve<IUIService>();
            Messenger = container?.TryResolve<IMessenger>();
            UndoRecorder = container?.TryResolve<IUndoRecorder>();
            SettingsDataSource = container?.TryResolve<ISettingsDataSource>();
            if (container != null)
            {
                foreach (var property in InjectedProperties())
                {
                    if (property.CanWrite && property.GetValue(this) == null)
                    {
                        var value = container.TryResolve(property.PropertyType);
                        if (value != null)
                            property.SetValue(this, value);
                    }
                }
            }
            TryStart();
        }

        private void TryStart()
        {
            if (IsRunning || !IsLoaded || Container == null || !CheckDependenciesSatisfiedCore())
                return;
            LoadSettings();
            IsRunning = true;
            SubscribeMessenger();
            OnAttachExternals();
            OnStartRunning();
            UpdateFromSourceCore();
        }

        private void Stop()
        {
            if (!IsRunning)
                return;
            IsRunning = false;
            UnsubscribeMessenger();
            OnDetachExternals();
            OnStopRunning();
        }

        private void LoadSettings()
        {
            object loaded = null;
            if (SettingsDataSource != null && SettingsSectionId != null && RequiredSettingsType != null)
            {
                var section = typeof(ISettingsDataSource).GetMethod(nameof(ISettingsDataSource.GetSection)).MakeGenericMethod(RequiredSettingsType)
                    .Invoke(SettingsDataSource, new object[] { SettingsSectionId.Value });
                loaded = section?.GetType().GetProperty("Data")?.GetValue(section);
            }
            settings = loaded ?? CreateDefaultSettings();
            settingsTracker?.Dispose();
            settingsTracker = CreateSettingsTracker();
            OnSettingsInstanceChanged();
        }

        private PropertyInfo[] InjectedProperties()
        {
            return GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(p => p.GetCustomAttribute<DependencyInjectionAttribute>() != null).ToArray();
        }
    }

    /// <summary>Calls back when a dependency property of an object changes.</summary>
    public sealed class DependencyPropertyChangeNotifier : IDisposable
    {
        private readonly DependencyObject source;
        private readonly DependencyProperty property;
        private readonly DependencyPropertyDescriptor descriptor;
        private object oldValue;

        public DependencyPropertyChangeNotifier(DependencyObject source, DependencyProperty property)
        {
            this.source = source ?? throw new ArgumentNullException(nameof(source));
            this.property = property;
            descriptor = DependencyPropertyDescriptor.FromProperty(property, source.GetType());
            oldValue = descriptor.GetValue(source);
            descriptor.AddValueChanged(source, OnValueChanged);
        }

        public event EventHandler<DependencyPropertyChangedEventArgs> ValueChanged;

        public object Value => descriptor.GetValue(source);

        public void Dispose()
        {
            descriptor.RemoveValueChanged(source, OnValueChanged);
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            var newValue = descriptor.GetValue(source);
            var args = new DependencyPropertyChangedEventArgs(property, oldValue, newValue);
            oldValue = newValue;
            ValueChanged?.Invoke(this, args);
        }
    }

    /// <summary>The search box of grids: a text box whose text is the search string.</summary>
    public class TextBoxSearch : TextBox
    {
        public static readonly DependencyProperty SearchTextProperty = DependencyProperty.Register(
            nameof(SearchText), typeof(string), typeof(TextBoxSearch),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public TextBoxSearch()
        {
            TextChanged += (s, e) => SearchText = Text;
        }

        public string SearchText
        {
            get => (string)GetValue(SearchTextProperty);
            set => SetValue(SearchTextProperty, value);
        }
    }
}
