/*
 * Selectable suggestion item wrapping one Suggestion DTO, built through Create, exposing its
 * manufacturer and part number and rendering as the part number through ToString.
 */
using Melnotro.Edp.PartSearch.Views.Common.Controls;

namespace Melnotro.Edp.PartSearch.Views.PartSearch.SearchBox.ViewModels
{
    using Melnotro.Edp.SupplyChain.Contracts.Dto.Suggestions;
    using System.Windows;


    public class SuggestionViewModel : ISuggestionItem
    {

        public bool CanSelect => true;

        public Suggestion Data { get; private set; }

        /// <summary>
        /// Both pass-through properties throw NullReferenceException if Create was given null.
        /// </summary>
        public string Manufacturer => Data.Manufacturer;

        public string PartNumber => Data.PartNumber;

        public static SuggestionViewModel Create(Suggestion data)
        {
            return new SuggestionViewModel
            {
                Data = data
            };
        }

        public override string ToString()
        {
            return PartNumber;
        }
    }
}
