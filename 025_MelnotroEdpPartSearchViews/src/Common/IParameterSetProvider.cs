/*
 * Supplies a read-only collection of parameter view models and also raises property-change
 * notifications.
 */
using System.Collections.Generic;
using Melnotro.Edp.Search.Common.View.ViewModels.Parameters;

namespace Melnotro.Edp.PartSearch.Views.Common
{
    public interface IParameterSetProvider : System.ComponentModel.INotifyPropertyChanged
    {
        IReadOnlyCollection<ParameterViewModel> GetParameters();
    }
}
