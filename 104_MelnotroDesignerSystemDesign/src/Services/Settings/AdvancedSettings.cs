/*
 * Base class for settings groups that read their values from a shared IInternalOptions instance
 * passed in by subclasses.
 */
using RT_ClientServerInterface;

namespace Melnotro.Designer.SystemDesign.Services.Settings
{
    public abstract class AdvancedSettings
    {
        protected IInternalOptions InternalOptions { get; }

        protected AdvancedSettings(IInternalOptions internalOptions)
        {
            InternalOptions = internalOptions;
        }
    }
}
