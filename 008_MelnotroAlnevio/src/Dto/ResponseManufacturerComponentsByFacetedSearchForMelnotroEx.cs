/*
 * Faceted search response that adds attribute, category and manufacturer filter lists, plus
 * attribute groups, to the base Ex response.
 */
using System.Collections.Generic;

namespace Melnotro.Alnevio.Dto
{
    public class ResponseManufacturerComponentsByFacetedSearchForMelnotroEx : ResponseManufacturerComponentsForMelnotroEx
    {
        public List<AttributeFilter> AttributeFilters { get; set; }
        public List<AttributeGroup> AttributeGroups { get; set; }
        public List<AttributeFilter> CategoryFilters { get; set; }
        public List<AttributeFilter> ManufacturerFilters { get; set; }
    }
}
