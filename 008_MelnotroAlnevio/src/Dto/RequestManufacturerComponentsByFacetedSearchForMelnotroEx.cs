/*
 * Faceted search request under its own route. It adds selected attribute filters, manufacturer ids
 * and favorite attribute ids to the inherited Ex search fields.
 */
using Melnotro.Alnevio.Attributes;
using System.Collections.Generic;

namespace Melnotro.Alnevio.Dto
{
    [Route("/7EC37A6E-80A7-4E2A-BABC-073E09B21434")]
    public class RequestManufacturerComponentsByFacetedSearchForMelnotroEx : RequestManufacturerComponentsForMelnotroEx
    {
        public List<SelectedAttributeFilter> Filters { get; set; }

        public List<long> ManufacturerIds { get; set; }

        public List<string> FavoriteAttributeIds { get; set; }
    }
}
