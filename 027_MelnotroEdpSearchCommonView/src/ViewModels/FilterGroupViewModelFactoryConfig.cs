/*
 * Carries one settable boolean option, LimitRangeExtremums, with no behavior of its own.
 */
using Melnotro.Edp.Common;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using Melnotro.Edp.Search.Common.View.Services.Facades;
using Melnotro.Edp.Search.Common.View.ViewModels.Filters;

namespace Melnotro.Edp.Search.Common.View.ViewModels
{
    public class FilterGroupViewModelFactoryConfig
    {
        public bool LimitRangeExtremums { get; set; }
    }
}
