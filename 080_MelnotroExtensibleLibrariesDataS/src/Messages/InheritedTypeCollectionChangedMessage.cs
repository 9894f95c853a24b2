/*
 * Records a change to a type's inherited-type collection, with a base type id.
 */
using System;

namespace Melnotro.ExtensibleLibraries.DataSource.Messages
{
  public class InheritedTypeCollectionChangedMessage : TypeMessageBase
  {
    public InheritedTypeCollectionChangedMessage(object sender, Guid typeId, Guid baseTypeId)
      : base(sender, typeId)
    {
      BaseTypeId = baseTypeId;
    }

    public Guid BaseTypeId { get; }
  }
}
