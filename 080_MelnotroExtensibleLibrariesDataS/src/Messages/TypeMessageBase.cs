/*
 * Base for type messages carrying TypeId, which the aggregator uses as the key.
 */
using System;

using Melnotro.Infrastructure.Messaging;

namespace Melnotro.ExtensibleLibraries.DataSource.Messages
{
  public class TypeMessageBase : MessageBase
  {
    public TypeMessageBase(object sender, Guid typeId) : base(sender)
    {
      TypeId = typeId;
    }

    public Guid TypeId { get; }
  }
}
