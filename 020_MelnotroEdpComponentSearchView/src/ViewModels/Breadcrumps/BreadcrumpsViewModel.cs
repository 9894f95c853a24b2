/*
 * Holds the breadcrumb bar's state: an optional keyword crumb, one crumb per active filter group,
 * and an optional similar-search crumb, each with its own visibility flag. Each Update method
 * rebuilds its crumb and sets its flag. It then raises change notifications for the crumb, the
 * flag and IsCrumpsVisible, which is true when any of the three flags is set. Filter and keyword
 * crumbs share one commands executor, which carries out their actions.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Controls.Wpf.Dialogs;
using Melnotro.Edp.ComponentSearch.View.ViewModels.Filters;
using Melnotro.Edp.Search.Common.View.Converters;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.Breadcrumps
{
    public class BreadcrumpsViewModel : ViewModelBase
    {
        private readonly BreadcrumpsCommandsExecutor commandsExecutor;

        public BreadcrumpsViewModel(BreadcrumpsCommandsExecutor commandsExecutor)
        {
            this.commandsExecutor = commandsExecutor;
        }

        public List<FilterCrumpViewModel> FilterCrumps { get; set; }
        public CrumpValueViewModel KeywordCrump { get; private set; }
        public SimilarSearchCrumpViewModel SimilarSearchCrump { get; private set; }
        public bool IsFilterCrumpsVisible { get; private set; } = false;
        public bool IsKeywordCrumpVisible { get; private set; } = false;
        public bool IsSimilarSearchCrumpVisible { get; private set; } = false;
        /// <summary>
        /// This property is computed and has no setter, so each Update method must raise its change
        /// notification itself or the bar's overall visibility would go stale.
        /// </summary>
        public bool IsCrumpsVisible => IsKeywordCrumpVisible || IsFilterCrumpsVisible || IsSimilarSearchCrumpVisible;

        public void UpdateSimilarSearchCrump(ComponentViewModel component)
        {
            if (component != null)
            {
                // When component is null, the previous crumb object is kept and only the flag
                // hides it.
                SimilarSearchCrump = new SimilarSearchCrumpViewModel(component);
            }
            IsSimilarSearchCrumpVisible = component != null;
            RaisePropertyChanged(nameof(SimilarSearchCrump));
            RaisePropertyChanged(nameof(IsSimilarSearchCrumpVisible));
            RaisePropertyChanged(nameof(IsCrumpsVisible));
        }

        public void UpdateFilterCrumps(IEnumerable<FilterGroup> filters)
        {
            // filters must not be null, because Select throws on null. An empty sequence gives an
            // empty list and hides the filter crumbs.
            FilterCrumps = filters.Select(x => FilterCrumpViewModelFactory.Create(x, commandsExecutor)).ToList();
            IsFilterCrumpsVisible = FilterCrumps.Any();

            RaisePropertyChanged(nameof(FilterCrumps));
            RaisePropertyChanged(nameof(IsFilterCrumpsVisible));
            RaisePropertyChanged(nameof(IsCrumpsVisible));
        }

        public void UpdateKeywordCrump(string keyword)
        {
            // A crumb is created even for a null or empty keyword. Only the flag keeps it hidden.
            KeywordCrump = new KeywordValueCrumpViewModel(keyword, commandsExecutor);
            IsKeywordCrumpVisible = !string.IsNullOrEmpty(keyword);

            RaisePropertyChanged(nameof(KeywordCrump));
            RaisePropertyChanged(nameof(IsKeywordCrumpVisible));
            RaisePropertyChanged(nameof(IsCrumpsVisible));
        }
    }
}
