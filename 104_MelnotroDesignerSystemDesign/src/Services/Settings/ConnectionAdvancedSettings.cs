/*
 * Exposes connection path-finding options. RebuildSegmentsCount reads the named integer option
 * from InternalOptions on every access, so no value is cached here.
 */
using RT_ClientServerInterface;
using Melnotro.Designer.SystemDesign.Services.Settings;

namespace Melnotro.Designer.SystemDesign.Services.Settings
{
    public sealed class ConnectionAdvancedSettings : AdvancedSettings
    {
        public const string RebuildSegmentsCountOptionName = "MBS.Connection.PathFind.RebuildSegmentsCount";
        public int RebuildSegmentsCount => InternalOptions.ReadInteger(RebuildSegmentsCountOptionName);

        public ConnectionAdvancedSettings(IInternalOptions internalOptions) : base(internalOptions)
        {
        }

    }
}
