/*
 * Contract with two view model hooks: setting its initial state and applying its changes.
 */
using Melnotro.Designer.InteractiveProperties.Contracts;

namespace Melnotro.OptionsPages.Service.Proivider.PrimitiveDefaults
{
    public interface IPrimitiveDefaultsStateAdapter
    {
        void SetInitialState(IViewModel viewModel);
        void ApplyChanges(IViewModel viewModel);
    }
}
