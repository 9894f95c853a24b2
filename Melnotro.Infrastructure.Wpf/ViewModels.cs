using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Data;
using Melnotro.Infrastructure.Messaging;
using Melnotro.Infrastructure.Transactions;
using Melnotro.Infrastructure.UndoRedo;
using Melnotro.Infrastructure.Validation;

namespace Melnotro.Infrastructure.Wpf
{
    /// <summary>A view model placed in the view tree: it is found by its path of view ids.</summary>
    public interface IViewModel : INotifyPropertyChanged, IDisposable
    {
        string ViewId { get; }

        string FullViewPath { get; }

        IViewModel ParentViewModel { get; }
    }

    /// <summary>Paths of settings: ids from the root, each after a '/'.</summary>
    public static class SettingsPath
    {
        public static string Combine(string basePath, string id)
        {
            var path = (basePath ?? string.Empty).TrimEnd(ViewModelPath.Separator);
            return string.IsNullOrEmpty(id) ? (path.Length == 0 ? ViewModelPath.Separator.ToString() : path) : path + ViewModelPath.Separator + id.TrimStart(ViewModelPath.Separator);
        }
    }

    /// <summary>Paths of view models: the view ids from the root joined by '/'.</summary>
    public static class ViewModelPath
    {
        public const char Separator = '/';

        public static string Combine(string parentPath, string viewId)
        {
            if (string.IsNullOrEmpty(parentPath))
                return viewId ?? string.Empty;
            return string.IsNullOrEmpty(viewId) ? parentPath : parentPath + Separator + viewId;
        }
    }

    /// <summary>
    /// Base of the view models: services from the container, a life cycle (Initialize, Dispose),
    /// updating from the model in nested scopes and writing to the model through the UI service.
    /// </summary>
    public abstract class ViewModelBase : ObservableObject, IViewModel, IDisposable
    {
        private readonly UpdateScopeManager updateScopes = new UpdateScopeManager();
        private IViewLayoutService layoutService;
        private object settings;

        protected ViewModelBase(IDIContainer container, IViewModel parentViewModel = null)
            : this(container?.TryResolve<IUIService>(), container?.TryResolve<IMessenger>(), container?.TryResolve<IUndoRecorder>())
        {
            Container = container;
            ParentViewModel = parentViewModel;
        }

        /// <summary>A view model without services (for rows and other plain parts of a view).</summary>
        protected ViewModelBase()
        {
        }

        protected ViewModelBase(IUIService uiService, IMessenger messenger, IUndoRecorder undoRecorder)
        {
            UIService = uiService;
            Messenger = messenger;
            UndoRecorder = undoRecorder;
        }

        public IDIContainer Container { get; }

        public IUIService UIService { get; }

        public IMessenger Messenger { get; }

        public IUndoRecorder UndoRecorder { get; }

        /// <summary>The settings store of the view model's container; null when there is none.</summary>
        protected Melnotro.Infrastructure.Settings.ISettingsDataSource SettingsDataSource => Container?.TryResolve<Melnotro.Infrastructure.Settings.ISettingsDataSource>();

        public IViewModel ParentViewModel { get; }

        public virtual string ViewId => GetType().Name;

        public virtual string FullViewPath => ViewModelPath.Combine(ParentViewModel?.FullViewPath, ViewId);

        /// <summary>Where the view model's settings are kept: "/" and the view ids from the root.</summary>
        public virtual string FullSettingsPath => SettingsPath.Combine((ParentViewModel as ViewModelBase)?.FullSettingsPath, ViewId);

        public bool IsInitialized { get; private set; }

        public bool IsDisposed { get; private set; }

        /// <summary>True while the view model takes values from its model.</summary>
        public bool IsUpdatingFromSource => updateScopes.IsInScope;

        /// <summary>Decides which child view models are shown; inherited from the parent when not set.</summary>
        public IViewLayoutService LayoutService
        {
            get => layoutService ?? (ParentViewModel as ViewModelBase)?.LayoutService;
            set
            {
                if (ReferenceEquals(layoutService, value))
                    return;
                layoutService = value;
                OnPropertyChanged(nameof(LayoutService));
                OnLayoutServiceChanged();
            }
        }

        /// <summary>The view settings, created by CreateDefaultSettings when first read.</summary>
        public object Settings
        {
            get => settings ?? (settings = CreateDefaultSettings());
            set
            {
                if (value != null && RequiredSettingsType != null && !RequiredSettingsType.IsInstanceOfType(value))
                    throw new ArgumentException($"Settings must be of type {RequiredSettingsType.Name}.", nameof(value));
                SetAndNotify(ref settings, value);
            }
        }

        protected virtual Type RequiredSettingsType => null;

        protected virtual object CreateDefaultSettings() => RequiredSettingsType == null ? null : Activator.CreateInstance(RequiredSettingsType);

        public void Initialize()
        {
            if (IsInitialized || IsDisposed)
                return;
            InitializeCore();
            ConfigureSettings();
            SubscribeMessenger();
            IsInitialized = true;
            using (var scope = NewUpdateFromSourceScope())
            {
                UpdateFromSourceCore(true);
                scope.Complete();
            }
            OnAfterInitialized();
        }

        protected virtual void InitializeCore()
        {
        }

        /// <summary>Adjusts the settings before the view model first shows its model.</summary>
        protected virtual void ConfigureSettings()
        {
        }

        protected virtual void OnAfterInitialized()
        {
        }

        protected virtual void SubscribeMessenger()
        {
        }

        protected virtual void UnsubscribeMessenger()
        {
        }

        protected virtual void OnLayoutServiceChanged()
        {
        }

        /// <summary>Takes the current values from the model.</summary>
        public void UpdateFromSource()
        {
            if (IsDisposed)
                return;
            using (var scope = NewUpdateFromSourceScope())
            {
                UpdateFromSourceCore(false);
                scope.Complete();
            }
        }

        protected virtual NestedScope NewUpdateFromSourceScope() => updateScopes.NewScope(this);

        protected virtual void UpdateFromSourceCore(bool initializing)
        {
        }

        /// <summary>
        /// Changes the model: the update runs as one undo step (unless skipped) behind the UI service's
        /// exception barrier, and the view model is updated from the model afterwards.
        /// </summary>
        protected virtual void UpdateSource(string actionName, Action updateAction, Action<Exception> onErrorAction = null, bool skipUndoRecord = false)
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

        /// <summary>Validation of this view model and of the model object it shows.</summary>
        public ValidationManager ValidationManager => validationManager ?? (validationManager = new ValidationManager(GetOverallValidationResult, OnValidationResultUpdated));

        /// <summary>Called after the overall validation result was recalculated.</summary>
        protected virtual void OnValidationResultUpdated()
        {
            OnPropertyChanged(nameof(ValidationManager));
        }

        /// <summary>The view model's own validation; null when it has nothing to report.</summary>
        protected virtual IValidationResult ValidateCore() => null;

        /// <summary>Validates again and tells the view.</summary>
        public void Validate() => ValidationManager.UpdateOverallValidationResult();

        /// <summary>Whether the last validation found errors.</summary>
        public bool HasErrors => ValidationManager.ValidationResult.HasErrors;

        /// <summary>Validation of the model object (ValidationManager.ExternalValidationTarget); null when there is none.</summary>
        protected virtual IValidationResult ExternalValidateCore() => null;

        /// <summary>The view model's own and the external validation together.</summary>
        protected virtual ValidationResult GetOverallValidationResult()
        {
            var result = new ValidationResult(this);
            var own = ValidateCore();
            if (own != null)
                result.Merge(own);
            var external = ExternalValidateCore();
            if (external != null)
                result.Merge(external);
            return result;
        }

        /// <summary>Raises PropertyChanged; derived classes see every change here.</summary>
        protected new virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            var e = pendingChange ?? new PropertyChangedEventArgs(propertyName);
            pendingChange = null;
            base.OnPropertyChanged(e);
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            pendingChange = e;
            OnPropertyChanged(e.PropertyName);
        }

        private PropertyChangedEventArgs pendingChange;
        private ValidationManager validationManager;

        protected bool SetAndNotify<T>(ref T field, T value, Action onChanged, [CallerMemberName] string propertyName = null) =>
            SetAndNotify(ref field, value, propertyName, onChanged);

        protected bool SetAndNotify<T>(ref T field, T value, string propertyName, Action postSetAction)
        {
            if (!SetAndNotify(ref field, value, propertyName))
                return false;
            postSetAction?.Invoke();
            return true;
        }

        protected bool SetAndNotify<T>(ref T field, T value, Expression<Func<T>> property, Action onChanged)
        {
            if (!SetAndNotify(ref field, value, property))
                return false;
            onChanged?.Invoke();
            return true;
        }

        /// <summary>The child view models the layout service gives this view model for a layout group.</summary>
        protected ViewModelsSource CreateLayoutViewModelsSource(string layoutGroup, Func<object> getSelected = null, Action<object> setSelected = null)
        {
            return new ViewModelsSource(this, layoutGroup, getSelected, setSelected);
        }

        /// <summary>The one child view model of a layout group, passed to the setter whenever it changes.</summary>
        protected SingleViewModelSource CreateSingleLayoutViewModelSource(string layoutGroup, Action<object> setViewModel)
        {
            return new SingleViewModelSource(this, layoutGroup, setViewModel);
        }

        public void Dispose()
        {
            if (IsDisposed)
                return;
            if (IsInitialized)
                UnsubscribeMessenger();
            DisposeCore();
            IsDisposed = true;
        }

        protected virtual void DisposeCore()
        {
        }

        private sealed class UpdateScopeManager : NestedScopeManager<NestedScope>
        {
            public UpdateScopeManager()
                : base(null, null, null, null, null)
            {
            }
        }
    }

    /// <summary>Keeps the overall validation result of a view model.</summary>
    public class ValidationManager
    {
        private readonly Func<IValidationResult> calculate;
        private readonly Action onUpdated;
        private IValidationResult validationResult;

        public ValidationManager(Func<IValidationResult> calculate, Action onUpdated = null)
        {
            this.calculate = calculate ?? throw new ArgumentNullException(nameof(calculate));
            this.onUpdated = onUpdated;
        }

        /// <summary>The model object whose validation the view model shows.</summary>
        public object ExternalValidationTarget { get; set; }

        public IValidationResult ValidationResult => validationResult ?? (validationResult = calculate());

        public void UpdateOverallValidationResult()
        {
            validationResult = calculate();
            onUpdated?.Invoke();
        }
    }

    /// <summary>A view model with a value per key, shown as dynamic properties.</summary>
    public abstract class DictionaryViewModelBase<TValue> : ViewModelBase, ICustomTypeDescriptor
    {
        private readonly Dictionary<string, TValue> values = new Dictionary<string, TValue>();

        protected DictionaryViewModelBase(IUIService uiService, IMessenger messenger, IUndoRecorder undoRecorder)
            : base(uiService, messenger, undoRecorder)
        {
        }

        public TValue this[string key]
        {
            get => values.TryGetValue(key, out var value) ? value : default(TValue);
            set => SetValue(key, value);
        }

        public IEnumerable<string> Keys => values.Keys;

        /// <summary>Makes the view model hold exactly the given values: others are removed, changed ones notified.</summary>
        public void SynchronizeWith(IDictionary<string, TValue> source)
        {
            foreach (var key in values.Keys.Where(k => !source.ContainsKey(k)).ToList())
            {
                var old = values[key];
                values.Remove(key);
                OnPropertyChanged(new PropertyChangedExtendedEventArgs(key, old, default(TValue)));
            }
            foreach (var pair in source)
                SetValue(pair.Key, pair.Value);
            OnPropertyChanged(Binding.IndexerName);
        }

        protected virtual bool SetValue(string key, TValue value)
        {
            if (values.TryGetValue(key, out var old) && EqualityComparer<TValue>.Default.Equals(old, value))
                return false;
            values[key] = value;
            OnPropertyChanged(new PropertyChangedExtendedEventArgs(key, old, value));
            OnPropertyChanged(Binding.IndexerName);
            if (!IsUpdatingFromSource)
                PropertyChangingRequested(key);
            return true;
        }

        /// <summary>A value was changed by the user (not while taking values from the model).</summary>
        protected virtual void PropertyChangingRequested(string propertyName)
        {
        }

        AttributeCollection ICustomTypeDescriptor.GetAttributes() => TypeDescriptor.GetAttributes(this, true);
        string ICustomTypeDescriptor.GetClassName() => TypeDescriptor.GetClassName(this, true);
        string ICustomTypeDescriptor.GetComponentName() => TypeDescriptor.GetComponentName(this, true);
        TypeConverter ICustomTypeDescriptor.GetConverter() => TypeDescriptor.GetConverter(this, true);
        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() => TypeDescriptor.GetDefaultEvent(this, true);
        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty() => TypeDescriptor.GetDefaultProperty(this, true);
        object ICustomTypeDescriptor.GetEditor(Type editorBaseType) => TypeDescriptor.GetEditor(this, editorBaseType, true);
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents() => TypeDescriptor.GetEvents(this, true);
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) => TypeDescriptor.GetEvents(this, attributes, true);
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties() => ((ICustomTypeDescriptor)this).GetProperties(null);
        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) => this;

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            var own = TypeDescriptor.GetProperties(this, attributes, true);
            var all = new List<PropertyDescriptor>(own.Count + values.Count);
            foreach (PropertyDescriptor p in own)
                all.Add(p);
            foreach (var key in values.Keys)
                if (own.Find(key, false) == null)
                    all.Add(new ValueDescriptor(key));
            return new PropertyDescriptorCollection(all.ToArray());
        }

        private sealed class ValueDescriptor : PropertyDescriptor
        {
            public ValueDescriptor(string name) : base(name, null) { }
            public override Type ComponentType => typeof(DictionaryViewModelBase<TValue>);
            public override bool IsReadOnly => false;
            public override Type PropertyType => typeof(TValue);
            public override bool CanResetValue(object component) => false;
            public override object GetValue(object component) => ((DictionaryViewModelBase<TValue>)component)[Name];
            public override void ResetValue(object component) { }
            public override void SetValue(object component, object value) => ((DictionaryViewModelBase<TValue>)component).SetValue(Name, (TValue)value);
            public override bool ShouldSerializeValue(object component) => false;
        }
    }

    internal static class Binding
    {
        public const string IndexerName = "Item[]";
    }
}
