/*
 * Records that an entity changed, together with the entity's type.
 */
using System;

namespace Melnotro.ExtensibleLibraries.DataSource.Messages
{
  public class EntityChangedMessage : EntityMessageBase
  {
    public EntityChangedMessage(object sender, Guid entityId, Guid typeId)
      : base(sender, entityId)
    {
      TypeId = typeId;
    }

    public Guid TypeId { get; }
  }
}
