/*
 * Base for messages about one entity, carrying its id, which the aggregator uses as the key.
 */
using System;

using Melnotro.Infrastructure.Messaging;

namespace Melnotro.ExtensibleLibraries.DataSource.Messages
{
  public abstract class EntityMessageBase : MessageBase
  {
    public EntityMessageBase(object sender, Guid entityId)
      : base(sender)
    {
      EntityId = entityId;
    }

    public Guid EntityId { get; }
  }
}
