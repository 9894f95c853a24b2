using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Melnotro.Edp.ComponentSearch.Interfaces.Dto;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;

namespace Melnotro.Edp.ComponentSearch.Interfaces
{
    /// <summary>
    /// What the user asks the current search for: keyword, chosen filters and sorting. Every change
    /// raises PropertyChanged; Changed is raised when the parameters are replaced as a whole (Set).
    /// </summary>
    public class SearchRequestParameters : INotifyPropertyChanged
    {
        private string keyword;
        private List<FilterGroup> parameterFilters = new List<FilterGroup>();
        private List<FilterGroup> hiddenParameterFilters = new List<FilterGroup>();
        private List<FilterGroup> parameterFiltersWithAllAvailableValues = new List<FilterGroup>();
        private List<CustomColumnSortDescription> sortDescriptions = new List<CustomColumnSortDescription>();

        public event PropertyChangedEventHandler PropertyChanged;

        public event Action Changed;

        public string Keyword
        {
            get => keyword;
            set => Set(ref keyword, value, nameof(Keyword));
        }

        /// <summary>
        /// The filters chosen by the user.
        /// </summary>
        public List<FilterGroup> ParameterFilters
        {
            get => parameterFilters;
            set => Set(ref parameterFilters, value ?? new List<FilterGroup>(), nameof(ParameterFilters));
        }

        /// <summary>
        /// Filters applied without being shown (e.g. those a dialog starts with).
        /// </summary>
        public List<FilterGroup> HiddenParameterFilters
        {
            get => hiddenParameterFilters;
            set => Set(ref hiddenParameterFilters, value ?? new List<FilterGroup>(), nameof(HiddenParameterFilters));
        }

        /// <summary>
        /// The chosen filter groups with all the values they offer.
        /// </summary>
        public List<FilterGroup> ParameterFiltersWithAllAvailableValues
        {
            get => parameterFiltersWithAllAvailableValues;
            set => Set(ref parameterFiltersWithAllAvailableValues, value ?? new List<FilterGroup>(), nameof(ParameterFiltersWithAllAvailableValues));
        }

        public IReadOnlyList<CustomColumnSortDescription> SortDescriptions
        {
            get => sortDescriptions;
            set => Set(ref sortDescriptions, value?.ToList() ?? new List<CustomColumnSortDescription>(), nameof(SortDescriptions));
        }

        /// <summary>
        /// Takes over all parameters of another instance.
        /// </summary>
        public void Set(SearchRequestParameters other)
        {
            if (other == null)
            {
                return;
            }

            keyword = other.Keyword;
            parameterFilters = other.ParameterFilters.ToList();
            hiddenParameterFilters = other.HiddenParameterFilters.ToList();
            parameterFiltersWithAllAvailableValues = other.ParameterFiltersWithAllAvailableValues.ToList();
            sortDescriptions = other.SortDescriptions.ToList();
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
            Changed?.Invoke();
        }

        private void Set<T>(ref T field, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return;
            }

            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
