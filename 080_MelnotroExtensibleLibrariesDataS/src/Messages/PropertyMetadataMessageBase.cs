/*
 * Base for property-metadata messages. The aggregator keys them by PropertyId.
 */
using Melnotro.Infrastructure.Messaging;

namespace Melnotro.ExtensibleLibraries.DataSource.Messages
{
  public abstract class PropertyMetadataMessageBase : MessageBase
  {
    public PropertyMetadataMessageBase(object sender, PropertyId propertyId)
      : base(sender)
    {
      PropertyId = propertyId;
    }

    public PropertyId PropertyId { get; }
  }
}
