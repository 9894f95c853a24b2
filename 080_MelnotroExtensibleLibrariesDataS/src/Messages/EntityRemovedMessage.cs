/*
 * Records that an entity was removed, together with the type it had.
 */
using System;

namespace Melnotro.ExtensibleLibraries.DataSource.Messages
{
  public class EntityRemovedMessage : EntityMessageBase
  {
    public EntityRemovedMessage(object sender, Guid entityId, Guid typeId)
      : base(sender, entityId)
    {
      TypeId = typeId;
    }

    public Guid TypeId { get; }
  }
}
