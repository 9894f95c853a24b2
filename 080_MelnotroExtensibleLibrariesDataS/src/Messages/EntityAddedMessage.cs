/*
 * Records that an entity was added, together with the type it was added under.
 */
using System;

namespace Melnotro.ExtensibleLibraries.DataSource.Messages
{
  public class EntityAddedMessage : EntityMessageBase
  {
    public EntityAddedMessage(object sender, Guid entityId, Guid typeId)
      : base(sender, entityId)
    {
      TypeId = typeId;
    }

    public Guid TypeId { get; }
  }
}
