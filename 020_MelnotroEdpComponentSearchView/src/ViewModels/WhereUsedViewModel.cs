using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.ComponentSearch.Interfaces.WhereUsed;
using Melnotro.Edp.Search.Common.View.ViewModels;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
    /// <summary>
    /// The items (projects, components) that use a component, loaded when the aspect is opened.
    /// </summary>
    public class WhereUsedViewModel : LoaderViewModelBase<List<IWhereUsedData>>
    {
        public WhereUsedViewModel(Func<Task<List<IWhereUsedData>>> getWhereUsed)
            : base(getWhereUsed)
        {
        }

        public ObservableCollectionEx<IWhereUsedData> Items { get; } = new ObservableCollectionEx<IWhereUsedData>();

        protected override void OnLoaded(List<IWhereUsedData> result)
        {
            Items.ReplaceAll(result ?? new List<IWhereUsedData>());
            HasResult = Items.Count > 0;
        }
    }
}
