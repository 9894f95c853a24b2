/*
 * Flattens a type's property metadata into one collection keyed by PropertyId. Each type
 * extension's properties come first, then the type's own, then whatever the base type has
 * aggregated, recursively. A second view keys the same properties by bare name and keeps the first
 * met in that order, so extension and derived definitions shadow base ones of the same name. The
 * constructor does not call Update, so the collection stays empty until Update runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Extensions;

using Melnotro.ExtensibleLibraries.Service;



namespace Melnotro.ExtensibleLibraries.DataSource.Implementation
{
    using DefaultPropertyCollection = ObservableHashedCollection<String, PropertyMetadata>;



    internal class AggregatedTypePropertyCollection : ObservableHashedCollection<PropertyId, PropertyMetadata>
    {
        public AggregatedTypePropertyCollection(TypeMetadata typeMetadata) : base(x => x.Id)
        {
            Type = typeMetadata;
        }



        public TypeMetadata Type { get; }
        public DefaultPropertyCollection DefaultProperties { get; } = new DefaultPropertyCollection(p => p.Id.Name);



        public void Update()
        {
            // ToDictionary throws if the same PropertyId appears in more than one set.
            this.SynchronizeWith(OrderedProperties.ToDictionary(x => x.Id));

            var defaultProperties = OrderedProperties.GroupBy(x => x.Id.Name)
                                                     .Select(x => x.First())
                                                     .ToDictionary(x => x.Id.Name);

            DefaultProperties.SynchronizeWith(defaultProperties);
        }



        private IEnumerable<PropertyMetadata> OrderedProperties => OrderedPropertySets.SelectMany(x => x);

        private IEnumerable<IEnumerable<PropertyMetadata>> OrderedPropertySets
        {
            get
            {
                foreach (TypeExtensionMetadata typeExtension in Type.TypeExtensions)
                {
                    yield return typeExtension.Properties;
                }

                yield return Type.Properties;

                if (Type.BaseType != null)
                {
                    // The base type's aggregated collection is read as it currently stands, so the
                    // base must be updated before its derived types.
                    yield return Type.BaseType.AggregatedProperties;
                }
            }
        }
    }
}
