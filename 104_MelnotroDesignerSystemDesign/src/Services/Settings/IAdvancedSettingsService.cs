/*
 * Exposes get-only connection advanced settings, with an Initialize method that takes an
 * IInternalOptions client.
 */
using Melnotro.Designer.SystemDesign.Implementation.Globals;
using Melnotro.Infrastructure.Commands.Attributes;
using RT_ClientServerInterface;

namespace Melnotro.Designer.SystemDesign.Services.Settings
{
    public interface IAdvancedSettingsService
    {
        ConnectionAdvancedSettings Connection { get; }

        void Initialize ( IInternalOptions client );
    }
}
