/*
 * Carries a DimPreferences value with its sender; it derives straight from MessageBase, so it
 * holds no document id.
 */
using Melnotro.Data.Dimensional;
using Melnotro.Infrastructure.Messaging;

namespace Melnotro.LayerStackManager.Messages
{
    public class DimPreferencesChangedMessage : MessageBase
    {
        public DimPreferencesChangedMessage(object sender, DimPreferences dimPreferences) : base(sender)
        {
            DimPreferences = dimPreferences;
        }

        public DimPreferences DimPreferences { get; }
    }
}
