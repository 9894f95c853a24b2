using System.Collections.Generic;
using System.Linq;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.ComponentSearch.Interfaces.Dto;
using Melnotro.Edp.Search.Common.View.ViewModels.Details;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.Parameters
{
    /// <summary>
    /// The parameters of a component in its details; expanded or not as the details of every
    /// component are (shared appearance).
    /// </summary>
    public class ComponentParametersViewModel : NotifyPropertyChangedBase
    {
        private readonly SharedAppearanceViewModel appearance;

        public ComponentParametersViewModel(IEnumerable<ComponentParameter> parameters, SharedAppearanceViewModel appearance)
        {
            this.appearance = appearance;
            Parameters = parameters?.ToList() ?? new List<ComponentParameter>();
        }

        public IReadOnlyList<ComponentParameter> Parameters { get; }

        public bool IsExpanded
        {
            get => appearance?.ParametersExpanded ?? false;
            set
            {
                if (appearance != null && appearance.ParametersExpanded != value)
                {
                    appearance.ParametersExpanded = value;
                    RaisePropertyChanged(nameof(IsExpanded));
                }
            }
        }
    }
}
