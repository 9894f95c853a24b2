/*
 * Records that a type was added, together with its base type id.
 */
using System;

namespace Melnotro.ExtensibleLibraries.DataSource.Messages
{
  public class TypeAddedMessage : TypeMessageBase
  {
    public TypeAddedMessage(object sender, Guid typeId, Guid baseTypeId)
      : base(sender, typeId)
    {
      BaseTypeId = baseTypeId;
    }

    public Guid BaseTypeId { get; }
  }
}
