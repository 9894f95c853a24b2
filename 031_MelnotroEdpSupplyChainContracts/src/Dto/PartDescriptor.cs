namespace Melnotro.Edp.SupplyChain.Contracts.Dto
{
    /// <summary>
    /// Names a manufacturer part either by provider id or by manufacturer and part number.
    /// Descriptors with the same values are equal, so they can key batch results.
    /// </summary>
    public class PartDescriptor
    {
        public string Id { get; }

        public string Manufacturer { get; }

        public string PartNumber { get; }

        public PartDescriptor(string id)
        {
            Id = id;
        }

        public PartDescriptor(string manufacturer, string partNumber)
        {
            Manufacturer = manufacturer;
            PartNumber = partNumber;
        }

        public PartDescriptor(ManufacturerPart part)
        {
            Id = part.Id;
            Manufacturer = part.Manufacturer;
            PartNumber = part.PartNumber;
        }

        public override bool Equals(object obj)
        {
            var other = obj as PartDescriptor;
            return other != null && Id == other.Id && Manufacturer == other.Manufacturer && PartNumber == other.PartNumber;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hash = Id?.GetHashCode() ?? 0;
                hash = hash * 397 ^ (Manufacturer?.GetHashCode() ?? 0);
                return hash * 397 ^ (PartNumber?.GetHashCode() ?? 0);
            }
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Id) ? Manufacturer + " " + PartNumber : Id;
        }
    }
}
