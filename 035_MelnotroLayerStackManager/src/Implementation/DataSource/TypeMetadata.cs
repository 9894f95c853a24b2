/*
 * Holds a type's Guid identity and its property collection, which is created with a back-reference
 * to this type.
 */
using System;
using Melnotro.Infrastructure.Data;

namespace Melnotro.LayerStackManager.Implementation.DataSource
{
    internal class TypeMetadata : ObservableObject
    {
        public TypeMetadata(Guid id)
        {
            Id = id;
            Properties = new TypePropertyCollection(this);
        }

        public Guid Id { get; }

        public TypePropertyCollection Properties { get; }
    }
}
