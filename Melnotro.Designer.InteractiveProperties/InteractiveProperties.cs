using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Melnotro.Designer.InteractiveProperties.DataModel;
using Melnotro.Designer.InteractiveProperties.Views;

namespace Melnotro.Designer.InteractiveProperties.Contracts
{
    /// <summary>The services of the Interactive Properties server, by type.</summary>
    public interface IComponentCompositionService
    {
        T Resolve<T>();
    }

    /// <summary>Implemented by the Interactive Properties server module: its composed services.</summary>
    public interface IExportCompositionService
    {
        IComponentCompositionService ComponentCompositionService { get; }
    }

    /// <summary>Keeps the view models that show data objects of other servers in the properties panel.</summary>
    public interface IViewRepresentationService
    {
        void RegisterExternalViewModels(params StrictlyTypedViewModel[] viewModels);
    }
}

namespace Melnotro.Designer.InteractiveProperties.DataModel
{
    /// <summary>The kind of design object a data object stands for.</summary>
    public enum DataObjectDomain
    {
        Annotation
    }

    /// <summary>An object shown in the properties panel; its public properties are what the panel edits.</summary>
    public abstract class BaseDataObject
    {
        public abstract DataObjectDomain GetDomain();

        public virtual int ObjectId => 0;
    }
}

namespace Melnotro.Designer.InteractiveProperties.Views
{
    /// <summary>Leaves a view-model property out of the generated properties view.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ViewGeneratorIgnoreAttribute : Attribute
    {
    }

    /// <summary>
    /// Properties panel view model for the selected data objects of one type: a property reads the
    /// value the selected objects share (null when they differ) and writes it to all of them.
    /// </summary>
    public abstract class StrictlyTypedViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public abstract Type DataObjectType { get; }

        public virtual string DataObjectTypeDisplayName => DataObjectType.Name;

        public virtual string DefaultFocusedPropertyName => null;

        /// <summary>The selected data objects; null while nothing is selected.</summary>
        protected IList<BaseDataObject> DataObjectsInternal { get; private set; }

        /// <summary>Shows the given data objects (the selection changed).</summary>
        public void Reload(IEnumerable<BaseDataObject> dataObjects)
        {
            DataObjectsInternal = dataObjects?.ToList();
            OnReload();
        }

        protected virtual void OnReload()
        {
            OnPropertyChanged(string.Empty);
        }

        protected object GetDataObjectPropertyValue(string propertyName)
        {
            var values = DataObjectsInternal.Select(o => o.GetType().GetProperty(propertyName).GetValue(o)).Distinct().ToList();
            return values.Count == 1 ? values[0] : null;
        }

        protected void SetDataObjectPropertyValue(string propertyName, object value)
        {
            foreach (var dataObject in DataObjectsInternal ?? Enumerable.Empty<BaseDataObject>())
            {
                dataObject.GetType().GetProperty(propertyName).SetValue(dataObject, value);
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
