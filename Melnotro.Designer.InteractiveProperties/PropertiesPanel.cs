using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Melnotro.Designer.InteractiveProperties.Contracts;
using Melnotro.Designer.InteractiveProperties.Contracts.Common;
using IDataObject = Melnotro.Designer.InteractiveProperties.Contracts.DataObjects.IDataObject;
using Melnotro.Designer.InteractiveProperties.Views;
using RT_ClientServerInterface;

namespace Melnotro.Designer.InteractiveProperties.Contracts.DataObjects
{
    /// <summary>An object of an editor (a primitive) as the properties panel shows it.</summary>
    public interface IDataObject
    {
    }
}

namespace Melnotro.Designer.InteractiveProperties.Contracts.Common
{
    public enum DisplayMode
    {
        SingleObjectProperties
    }
}

namespace Melnotro.Designer.InteractiveProperties.Contracts
{
    /// <summary>The length units a properties view shows values in.</summary>
    public enum MeasurementSystem
    {
        Mm,
        Mils
    }

    public enum PropertiesPanelDisplayMode
    {
        AllProperties
    }

    /// <summary>Changes what a view model shows; it decides per property whether it is visible.</summary>
    public interface IBehavior
    {
        bool GetPropertyVisible(string propertyName);

        /// <summary>Runs when the behavior is added, after the view model's own properties are known.</summary>
        void SetInitialState();
    }

    /// <summary>A properties view model over the data objects of one kind; the title names the kind.</summary>
    public interface IViewModel
    {
        string Title { get; }

        bool HideSingleTab { get; set; }

        IDataObject[] DataObjects { get; set; }

        PropertiesPanelDisplayMode DisplayMode { get; set; }

        void AddBehavior(IBehavior behavior);

        /// <summary>Reads the data objects' values again.</summary>
        void Reload();

        /// <summary>The visible properties of the view model.</summary>
        IEnumerable<PropertyInfo> GetPropertyList();

        object GetPropertyValue(string propertyName);

        void SetPropertyValue(string propertyName, object value);
    }

    /// <summary>Data objects whose values can be shown in another measurement system.</summary>
    public interface IMeasurementSystemProvider
    {
        void ActualizeMeasurementSystem(MeasurementSystem measurementSystem);
    }

    /// <summary>The property providers of the editors, by document kind; asking loads the editor's provider.</summary>
    public interface IPropertyProviderManager
    {
        object GetProviderByDocumentKind(string documentKind);
    }

    /// <summary>A kind of primitive an editor keeps defaults for, with its default primitive.</summary>
    public interface IDefaultPrimitive
    {
        string Caption { get; }

        string ImageSource { get; }

        string Group { get; }

        object Primitive { get; }
    }

    public interface IContentManagementService
    {
        IDataObject GetDataObjectFromPrimitive(object primitive);

        /// <summary>The default primitives the editor of the given server keeps.</summary>
        IEnumerable<IDefaultPrimitive> GetDefaultPrimitives(string serverName);
    }

    public interface IViewModelService
    {
        IViewModel GetViewModelByDataObject(IDataObject dataObject);
    }

    public interface IViewManagementService
    {
        object GetViewForViewModel(IViewModel viewModel, DisplayMode displayMode);
    }

    /// <summary>Creates the options (Preferences) pages of the editors by server and page name.</summary>
    public interface IOptionsPageFactory
    {
        IOptionsPage CreateOptionsPage(string serverName, string optionsPageName, IOptionPageActions optionPageActions);
    }
}

namespace Melnotro.Designer.InteractiveProperties.Views
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Properties view model: its public properties are the properties shown; behaviors hide some
    /// of them.
    /// </summary>
    public abstract class BaseViewModel : ViewModelBase, IViewModel
    {
        private readonly List<IBehavior> behaviors = new List<IBehavior>();
        private readonly HashSet<string> hiddenProperties = new HashSet<string>();

        public virtual string Title { get; set; }

        public bool HideSingleTab { get; set; }

        public PropertiesPanelDisplayMode DisplayMode { get; set; }

        public IDataObject[] DataObjects { get; set; }

        public void AddBehavior(IBehavior behavior)
        {
            behaviors.Add(behavior);
            behavior.SetInitialState();
        }

        /// <summary>Asks the behaviors again whether the property is visible.</summary>
        public void UpdatePropertyVisible(string propertyName)
        {
            if (behaviors.All(b => b.GetPropertyVisible(propertyName)))
            {
                hiddenProperties.Remove(propertyName);
            }
            else
            {
                hiddenProperties.Add(propertyName);
            }
            OnPropertyChanged(propertyName);
        }

        public virtual void Reload()
        {
            OnPropertyChanged(string.Empty);
        }

        public IEnumerable<PropertyInfo> GetPropertyList()
        {
            return GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.DeclaringType != typeof(BaseViewModel) && !hiddenProperties.Contains(p.Name));
        }

        public object GetPropertyValue(string propertyName)
        {
            return GetType().GetProperty(propertyName).GetValue(this);
        }

        public void SetPropertyValue(string propertyName, object value)
        {
            GetType().GetProperty(propertyName).SetValue(this, value);
        }
    }

    /// <summary>A behavior of one view model; visibility changes are pushed with UpdatePropertyVisible.</summary>
    public abstract class BaseBehavior : IBehavior
    {
        protected BaseBehavior(BaseViewModel viewModel)
        {
            ViewModel = viewModel;
        }

        protected BaseViewModel ViewModel { get; }

        public virtual bool GetPropertyVisible(string propertyName)
        {
            return true;
        }

        public virtual void SetInitialState()
        {
        }

        protected void UpdatePropertyVisible(string propertyName)
        {
            ViewModel.UpdatePropertyVisible(propertyName);
        }
    }
}

namespace Melnotro.Designer.InteractiveProperties.Views.Views
{
    /// <summary>
    /// The primitive defaults page: the list of primitive kinds (Items, SelectedItem of the data
    /// context) beside the properties of the selected one (its PropertiesContent).
    /// </summary>
    public class DefaultPrimitivesControl : UserControl
    {
        public DefaultPrimitivesControl()
        {
            var primitives = new ListBox { DisplayMemberPath = "PrimitiveCaption", MinWidth = 160 };
            primitives.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("Items"));
            primitives.SetBinding(Selector.SelectedItemProperty, new Binding("SelectedItem") { Mode = BindingMode.TwoWay });
            var properties = new ContentControl();
            properties.SetBinding(ContentProperty, new Binding("SelectedItem.PropertiesContent"));

            var layout = new DockPanel();
            DockPanel.SetDock(primitives, Dock.Left);
            layout.Children.Add(primitives);
            layout.Children.Add(properties);
            Content = layout;
        }
    }
}
