/*
 * Sets up an AutoMapper profile that copies one PropertyMetadata onto another, accepting null
 * collections and null destination values.
 */
using Melnotro.ExtensibleLibraries.DataSource.Implementation;
using AutoMapper;
using System;

namespace Melnotro.ExtensibleLibraries.DataSource.Configuration
{
    internal class DCToDCMappingProfile : Profile
    {
        public DCToDCMappingProfile()
        {
            AllowNullCollections = true;
            AllowNullDestinationValues = true;

            // The map only fills an existing PropertyMetadata. Asking AutoMapper to construct a
            // new instance throws NotSupportedException.
            CreateMap<PropertyMetadata, PropertyMetadata>()
                .ConstructUsing((src, ctx) => { throw new NotSupportedException("Construction with mapping is not allowed"); });
        }
    }
}
