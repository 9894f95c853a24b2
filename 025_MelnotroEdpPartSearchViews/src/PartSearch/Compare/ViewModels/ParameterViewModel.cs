/*
 * Plain mutable row for the comparison table, holding a parameter name and a highlight flag.
 */
namespace Melnotro.Edp.PartSearch.Views.PartSearch.Compare.ViewModels
{
    public class ParameterViewModel
    {
        public string Name { get; set; }
        public bool Highlight { get; set; }
    }
}
