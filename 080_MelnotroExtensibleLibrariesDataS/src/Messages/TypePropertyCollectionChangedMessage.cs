/*
 * Records a change to a type's property collection, with a base type id.
 */
using System;

namespace Melnotro.ExtensibleLibraries.DataSource.Messages
{
  public class TypePropertyCollectionChangedMessage : TypeMessageBase
  {
    public TypePropertyCollectionChangedMessage(object sender, Guid typeId, Guid baseTypeId)
      : base(sender, typeId)
    {
      BaseTypeId = baseTypeId;
    }

    public Guid BaseTypeId { get; }
  }
}
