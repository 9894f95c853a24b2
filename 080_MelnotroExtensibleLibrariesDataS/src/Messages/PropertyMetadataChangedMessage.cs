/*
 * Records that property metadata changed for the given property id.
 */
namespace Melnotro.ExtensibleLibraries.DataSource.Messages
{
  public class PropertyMetadataChangedMessage : PropertyMetadataMessageBase
  {
    public PropertyMetadataChangedMessage(object sender, PropertyId propertyId)
      : base(sender, propertyId)
    {
    }
  }
}
