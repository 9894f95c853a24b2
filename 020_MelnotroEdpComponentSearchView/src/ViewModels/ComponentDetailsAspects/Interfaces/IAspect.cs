/*
 * Contract for a component-details aspect: it refreshes asynchronously through UpdateAsync and
 * exposes settable availability and applicability flags.
 */
using System.Threading.Tasks;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
using Melnotro.Edp.ComponentSearch.Interfaces;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentDetailsAspects.Interfaces
{
    public interface IAspect
    {
        Task UpdateAsync();

        bool IsAvailable { get; set; }

        bool IsApplicable { get; set; }
    }
}
