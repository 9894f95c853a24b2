/*
 * A hashed observable collection that keys each PropertyMetadata by its Id and records the
 * TypeMetadata that owns it.
 */
using Melnotro.ExtensibleLibraries;
using Melnotro.Infrastructure.Collections;

namespace Melnotro.LayerStackManager.Implementation.DataSource
{
    internal class TypePropertyCollection : ObservableHashedCollection<PropertyId, PropertyMetadata>
    {
        public TypePropertyCollection(TypeMetadata type) : base(x => x.Id)
        {
            // Set only here, so the owner cannot change after construction.
            Type = type;
        }

        /// <summary>
        /// Gets the <see cref="TypeMetadata">TypeMetadata</see> containing this instance
        /// </summary>
        public TypeMetadata Type { get; }
    }
}
