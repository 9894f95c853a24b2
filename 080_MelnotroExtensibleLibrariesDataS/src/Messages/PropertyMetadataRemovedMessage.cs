/*
 * Records removal of property metadata. It derives from the changed message.
 */
namespace Melnotro.ExtensibleLibraries.DataSource.Messages
{
  public class PropertyMetadataRemovedMessage : PropertyMetadataChangedMessage
  {
    public PropertyMetadataRemovedMessage(object sender, PropertyId propertyId)
      : base(sender, propertyId)
    {
    }
  }
}
