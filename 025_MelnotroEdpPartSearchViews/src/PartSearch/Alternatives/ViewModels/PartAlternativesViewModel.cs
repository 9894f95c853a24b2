/*
 * Loads an AlternativesResult through the loader base class, which is given the caller's task
 * factory. On completion, each alternative part is turned into an AlternativeViewModel held in
 * Items. The load command is supplied by the caller and only stored.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Melnotro.Edp.Search.Common.View.ViewModels;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Alternatives;

namespace Melnotro.Edp.PartSearch.Views.PartSearch.Alternatives.ViewModels
{
    using System;

    public class PartAlternativesViewModel : LoaderViewModelBase<AlternativesResult>
    {
        private ObservableCollection<AlternativeViewModel> items;

        public PartAlternativesViewModel(Func<Task<AlternativesResult>> resultTaskFunc, ICommand loadCommand) : base(resultTaskFunc)
        {
            LoadCommand = loadCommand;
        }

        public ObservableCollection<AlternativeViewModel> Items
        {
            get { return items; }
            private set { Set(ref items, value); }
        }

        public ICommand LoadCommand { get; }
        
        private static ObservableCollection<AlternativeViewModel> Convert(AlternativesResult source)
        {
            // A null result yields null Items rather than an empty collection.
            return source == null
                ? null
                : new ObservableCollection<AlternativeViewModel>(source.Parts.Select(altPart => new AlternativeViewModel(altPart)));
        }

        protected override void OnLoaded(AlternativesResult result)
        {
            Items = Convert(result);
            // HasResult is false both for a null result and for an empty list of parts.
            HasResult = Items != null && Items.Any();
        }
    }
}
