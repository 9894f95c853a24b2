/*
 * Backs one item in a primitive-defaults tree: it holds a primitive's data model and lazily builds
 * a properties panel that edits it. On the first read of PropertiesContent, injected services turn
 * the data model into a data object and a view model. The parent's provider then adds behaviors
 * and sets initial state, and the panel's title, search and borders are switched off. It then
 * watches the view model and its notifying properties to set IsModified when an observed property
 * changes. ApplyChanges hands the view model back to the provider and clears the flag, while
 * ResetContent drops both so the next read rebuilds them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Melnotro.Designer.InteractiveProperties.Contracts;
using Melnotro.Designer.InteractiveProperties.Contracts.DataObjects;
using System.ComponentModel.Composition;
using Melnotro.OptionsPages.Service;
using Melnotro.Designer.InteractiveProperties.Contracts.Common;
using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.Resources;
using System.Windows.Media;
using Melnotro.Designer.InteractiveProperties.Views;
using System.Collections;

namespace Melnotro.OptionsPages.Service.ViewModels.PrimitiveDefaults
{
    public class PrimitiveDefaultsTreeItemViewModel : ViewModelBase
    {
        private readonly PrimitivesDefaultsViewModel parent;
        [Import]
        private IContentManagementService contentManagementService;
        [Import]
        private IViewModelService viewModelService;
        [Import]
        private IViewManagementService viewManagementService;
        /// <summary>
        /// Names from the view model's property list, read after Reload. Only these names count as
        /// changes on the view model itself, and they also limit which properties are scanned for
        /// nested notifiers.
        /// </summary>
        private HashSet<string> viewModelProperties;

        public string PrimitiveCaption { get;  }
        public string PrimitiveImageSource { get; }
        public string PrimitiveGroup { get; }
        public object PrimitiveDataModel { get; }
        public MeasurementSystem UnitSystem { get; }
        private bool isModified = false;
        /// <summary>
        /// The setter raises the change notification even when the value is the same.
        /// </summary>
        public bool IsModified { get
            {
                return isModified;
            }
            set
            {
                isModified = value;
                OnPropertyChanged("IsModified");
            }
        }

        private IViewModel viewModel;
        /// <summary>
        /// Only stores values; the imported services are first used when PropertiesContent is read.
        /// </summary>
        public PrimitiveDefaultsTreeItemViewModel(string primitiveCaption, string primitiveImageSource, string primitiveGroup, object primitiveDataModel, MeasurementSystem unitSystem, PrimitivesDefaultsViewModel parent)
        {
            this.parent = parent;
            PrimitiveCaption = primitiveCaption;
            PrimitiveImageSource = primitiveImageSource;
            PrimitiveDataModel = primitiveDataModel;
            PrimitiveGroup = primitiveGroup;
            UnitSystem = unitSystem;
            
        }

        private UserControl propertiesContent;
        /// <summary>
        /// Stays null if the data model or its data object is null, so each later read tries the
        /// build again.
        /// </summary>
        public UserControl PropertiesContent
        {
            get
            {
                if (propertiesContent == null)
                {
                    UpdatePropertiesContent();                   
                }

                return propertiesContent;
            }
        }

        private void UpdateViewModelProperties()
        {
            viewModelProperties = new HashSet<string>(viewModel.GetPropertyList().Select(c => c.Name).ToArray());
        }

        private void UpdatePropertiesContent()
        {
            try
            {
                if (PrimitiveDataModel == null)
                {
                    return;
                }

                var dataObject = contentManagementService.GetDataObjectFromPrimitive(PrimitiveDataModel);
                if (dataObject == null)
                {
                    return;
                }

                viewModel = viewModelService.GetViewModelByDataObject(dataObject);
                viewModel.HideSingleTab = true;

                // The view model is passed as BaseViewModel, which becomes null if it is some
                // other IViewModel type; behaviors are added before DataObjects is set.
                foreach (var behavior in parent.Provider.GetBehaviors(viewModel as BaseViewModel))
                {
                    viewModel.AddBehavior(behavior);
                }

                viewModel.DataObjects = new IDataObject[] { dataObject };
                viewModel.DisplayMode = PropertiesPanelDisplayMode.AllProperties;

                // Runs before any subscription exists, so the values it sets here never mark the
                // item modified.
                SetInitialState();

                // The data object switches to this item's UnitSystem only when the parent asks for
                // it and the data object can take one.
                if (parent.NeedSelectUnitSystem && dataObject is IMeasurementSystemProvider)
                {
                    ((IMeasurementSystemProvider)dataObject).ActualizeMeasurementSystem(UnitSystem);
                }

                propertiesContent = viewManagementService.GetViewForViewModel(viewModel, Melnotro.Designer.InteractiveProperties.Contracts.Common.DisplayMode.SingleObjectProperties) as UserControl;
                // If the view is not a UserControl holding a PanelProperties, the cast or member
                // access throws and the catch below takes over.
                var panelProperties = (PanelProperties)propertiesContent.Content;
                panelProperties.IsObjectCountShown = false;
                panelProperties.IsTitleShown = false;
                panelProperties.MultiDocumentSelectionMode = false;
                panelProperties.IsPanelSearchVisible = false;
                panelProperties.UsePanelSearch = false;
                panelProperties.BorderThickness = new Thickness(0);
                panelProperties.ContentBorderBrush = Brushes.Transparent;
                panelProperties.ContentBorderThickness = new Thickness(0);
                viewModel.Reload();
                // Order matters: the property list is read after Reload and must exist before
                // subscribing, because both subscription paths read viewModelProperties.
                UpdateViewModelProperties();
                SubscribePropertyChange(viewModel);

            }
            catch (Exception ex)
            {
                // The error text stays as the content, so later reads show it without rebuilding,
                // while the exception still reaches this first caller.
                propertiesContent = new UserControl()
                {
                    Content = new Melnotro.Controls.Wpf.TextBox()
                    {
                        HorizontalAlignment = HorizontalAlignment.Stretch,
                        VerticalAlignment = VerticalAlignment.Stretch,
                        Foreground = DynamicResource.ControlNormalForeground,
                        IsReadOnly = true,
                        TextWrapping = TextWrapping.Wrap,
                        Text = ex.ToString()
                    }
                };
                throw;
            }
        }     

        private void SubscribePropertyChange(IViewModel viewModel)
        {
            // Changes raised by the view model itself count only for names in viewModelProperties.
            SubscribePropertyChange((System.ComponentModel.INotifyPropertyChanged)viewModel, viewModelProperties);
            // Each listed property whose type implements INotifyPropertyChanged is subscribed too.
            // Its changes count for any public property name of that declared property type.
            foreach (var objModel in EnumPropertiesSupportsInterface<INotifyPropertyChanged>(viewModel))
            {
                var propertyModel = (INotifyPropertyChanged)objModel.GetValue(viewModel);
                if (propertyModel == null)
                    continue;
                var propNames = new HashSet<string>(objModel.PropertyType.GetProperties().Select(p => p.Name).ToArray());
                SubscribePropertyChange(propertyModel, propNames);
            }
        }

        private void SubscribePropertyChange(INotifyPropertyChanged viewModel, HashSet<string> observePropertyNames)
        {
            viewModel.PropertyChanged += (s, e) =>
            {
                // Once true, the flag stays true until ClearModified or ApplyChanges. A change to
                // a name outside the set, or with no set at all, leaves false as false.
                IsModified = IsModified || (observePropertyNames?.Contains(e.PropertyName) ?? false);
            };
        }
        private IEnumerable<PropertyInfo> EnumPropertiesSupportsInterface<T>(object obj)
        {
            foreach (var prop in obj.GetType().GetProperties())
            {
                // Relies on viewModelProperties already being filled, so this runs only after
                // UpdateViewModelProperties.
                if (!viewModelProperties.Contains(prop.Name))
                    continue;
                if (prop.PropertyType.GetInterfaces().Contains(typeof(T)))
                    yield return prop;
            }
        }

        public void ClearModified()
        {
            IsModified = false;
        }

        public void ResetContent()
        {
            // The next read of PropertiesContent rebuilds both; IsModified is left as it was.
            viewModel = null;
            propertiesContent = null;
        }
        public void Invalidate()
        {            
            // Does nothing until the content has been built.
            viewModel?.Reload();
        }        
        /// <summary>
        /// After the content is built, observed property changes made by the provider here can set
        /// IsModified.
        /// </summary>
        public void SetInitialState()
        {
            if (viewModel != null)
            {
                parent.Provider.SetInitialState(viewModel);
            }
        }

        public void ApplyChanges()
        {
            if (viewModel != null)
            {
                parent.Provider.ApplyChanges(viewModel);
            }
            // Cleared even when no view model exists, so an item that was never built reports no
            // changes.
            IsModified = false;
        }
    }
}
