using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra
{
    /// <summary>Base of the panel's view models: tells bindings which properties changed.</summary>
    public class NotifyPropertyBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>An empty name means every property changed.</summary>
        public void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            RaisePropertyChanged(((MemberExpression)property.Body).Member.Name);
        }

        public void RaisePropertiesChanged(params string[] propertyNames)
        {
            foreach (var name in propertyNames)
            {
                RaisePropertyChanged(name);
            }
        }
    }

    /// <summary>An item of a layer selector.</summary>
    public interface ILayerSelectorItem
    {
    }

    /// <summary>A grid cell value to validate; the command sets the verdict and its message.</summary>
    public class GridCellValidationParameters
    {
        public object Value { get; set; }
        public bool IsValid { get; set; } = true;
        public object ErrorContent { get; set; }
    }
}

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels
{
    /// <summary>A layer group of the tree whose rows the layer filter applies to.</summary>
    public interface IFilterableLayerCollection
    {
    }
}
