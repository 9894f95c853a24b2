/*
 * Pairs a PropertyId fixed by the constructor with general and visual metadata that can be set
 * later and may stay null.
 */
namespace Melnotro.ExtensibleLibraries.Wpf
{
    public class PropertyMetadataEx
    {
        public PropertyMetadataEx(PropertyId propertyId)
        {
            PropertyId = propertyId;
        }

        public PropertyId PropertyId { get; }

        public IPropertyMetadata Metadata { get; set; }
        public IPropertyVisualMetadata VisuaMetadata { get; set; }
    }
}
