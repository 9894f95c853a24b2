using System;

namespace Melnotro.Edp.SupplyChain.Contracts.PartProviders
{
    /// <summary>
    /// Identifies a part provider. Two infos are equal when their GUIDs match (ignoring case) and
    /// their source types match; the name is for display only.
    /// </summary>
    public class PartProviderInfo
    {
        public string Name { get; }

        public string Guid { get; }

        public PartProviderType SourceType { get; }

        public PartProviderInfo(string name, string guid, PartProviderType sourceType)
        {
            Name = name;
            Guid = guid;
            SourceType = sourceType;
        }

        public override bool Equals(object obj)
        {
            var other = obj as PartProviderInfo;
            return other != null && SourceType == other.SourceType && string.Equals(Guid, other.Guid, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return (Guid?.ToUpperInvariant().GetHashCode() ?? 0) * 397 ^ (int)SourceType;
        }
    }
}
