/*
 * Records that properties of an entity changed, together with the entity's type.
 */
using System;

namespace Melnotro.ExtensibleLibraries.DataSource.Messages
{
  public class EntityPropertiesChangedMessage : EntityMessageBase
  {
    public EntityPropertiesChangedMessage(object sender, Guid entityId, Guid typeId)
      : base(sender, entityId)
    {
      TypeId = typeId;
    }

    public Guid TypeId { get; }
  }
}
