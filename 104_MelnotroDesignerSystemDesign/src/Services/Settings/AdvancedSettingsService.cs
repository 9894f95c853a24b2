/*
 * Exports the advanced settings. Connection stays null until Initialize builds it from the given
 * internal options, and each later call replaces it.
 */
using System.ComponentModel.Composition;
using RT_ClientServerInterface;

namespace Melnotro.Designer.SystemDesign.Services.Settings {
    [Export(typeof(IAdvancedSettingsService))]
    public class AdvancedSettingsService : IAdvancedSettingsService
    {
	    public ConnectionAdvancedSettings Connection { get; private set; }

	    public void Initialize(IInternalOptions internalOptions)
        {
            Connection = new ConnectionAdvancedSettings(internalOptions);
        }
    }
}
