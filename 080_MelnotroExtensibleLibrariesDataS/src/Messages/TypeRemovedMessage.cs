/*
 * Records that a type was removed, together with its base type id.
 */
using System;

namespace Melnotro.ExtensibleLibraries.DataSource.Messages
{
  public class TypeRemovedMessage : TypeMessageBase
  {
    public TypeRemovedMessage(object sender, Guid typeId, Guid baseTypeId)
      : base(sender, typeId)
    {
      BaseTypeId = baseTypeId;
    }

    public Guid BaseTypeId { get; }
  }
}
