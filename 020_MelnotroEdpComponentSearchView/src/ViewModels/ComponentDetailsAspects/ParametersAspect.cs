/*
 * Aspect without expansion or mode whose update only refreshes the base selection; its own update
 * step does no work.
 */
using System.Threading.Tasks;
using Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentDetailsAspects.Base;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentDetailsAspects
{
    public sealed class ParametersAspect : AspectBase
    {
        public ParametersAspect(ISelectedComponentsProvider provider) : base(provider, null)
        {
        }

        protected override Task UpdateInternalAsync()
        {
            return Task.FromResult(true);
        }
    }
}
