/*
 * Records that an entity moved from one type to another.
 */
using System;

namespace Melnotro.ExtensibleLibraries.DataSource.Messages
{
  public class EntityTypeChangedMessage : EntityMessageBase
  {
    public EntityTypeChangedMessage(object sender, Guid entityId, Guid typeId, Guid oldTypeId)
      : base(sender, entityId)
    {
      TypeId = typeId;
      OldTypeId = oldTypeId;
    }

    public Guid TypeId { get; }

    /// <summary>
    /// The type before the change. TypeId holds the new one.
    /// </summary>
    public Guid OldTypeId { get; }
  }
}
