/*
 * Records that a type changed, together with its base type id.
 */
using System;

namespace Melnotro.ExtensibleLibraries.DataSource.Messages
{
  public class TypeChangedMessage : TypeMessageBase
  {
    public TypeChangedMessage(object sender, Guid typeId, Guid baseTypeId)
      : base(sender, typeId)
    {
      BaseTypeId = baseTypeId;
    }

    public Guid BaseTypeId { get; }
  }
}
