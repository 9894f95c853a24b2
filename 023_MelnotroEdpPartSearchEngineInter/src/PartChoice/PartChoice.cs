using System;
using Melnotro.Edp.SupplyChain.Contracts.Dto;

namespace Melnotro.Edp.PartSearch.Engine.Interfaces.PartChoice
{
    /// <summary>
    /// A manufacturer part chosen for a vault component, with its rank among the choices. Two
    /// choices are the same part when source, part id, manufacturer and part number match; the
    /// record GUID and rank do not take part, so a moved choice is still the same choice.
    /// </summary>
    public class PartChoice
    {
        public string RecordGuid { get; set; }

        public string PartSourceGuid { get; set; }

        public string PartId { get; set; }

        public string Manufacturer { get; set; }

        public string PartNumber { get; set; }

        public string Description { get; set; }

        public int Rank { get; set; }

        public static PartChoice Create(ManufacturerPart part)
        {
            return new PartChoice
            {
                PartSourceGuid = part.ProviderInfo?.Guid,
                PartId = part.Id,
                Manufacturer = part.Manufacturer,
                PartNumber = part.PartNumber,
                Description = part.Description
            };
        }

        public PartChoice Clone()
        {
            return (PartChoice)MemberwiseClone();
        }

        public override bool Equals(object obj)
        {
            return obj is PartChoice other
                && string.Equals(PartSourceGuid, other.PartSourceGuid, StringComparison.OrdinalIgnoreCase)
                && PartId == other.PartId
                && string.Equals(Manufacturer, other.Manufacturer, StringComparison.OrdinalIgnoreCase)
                && string.Equals(PartNumber, other.PartNumber, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return (PartId?.GetHashCode() ?? 0) ^ StringComparer.OrdinalIgnoreCase.GetHashCode(PartNumber ?? string.Empty);
        }
    }
}
