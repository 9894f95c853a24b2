/*
 * Records that property metadata was added for the given property id.
 */
namespace Melnotro.ExtensibleLibraries.DataSource.Messages
{
  public class PropertyMetadataAddedMessage : PropertyMetadataMessageBase
  {
    public PropertyMetadataAddedMessage(object sender, PropertyId propertyId)
      : base(sender, propertyId)
    {
    }
  }
}
