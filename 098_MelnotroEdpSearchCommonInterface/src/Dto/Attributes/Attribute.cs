/*
 * Name/value facets of an attribute, each value holding a count and a selected flag, all freely
 * settable.
 */
using System.Collections.Generic;

namespace Melnotro.Edp.Search.Common.Interfaces.Dto.Attributes
{
    public class Attribute
    {
        public string Name { get; set; }

        public IList<AttributeValue> Values { get; set; }
    }

    public class AttributeValue
    {
        public string Value { get; set; }
        public int Count { get; set; }
        public bool Selected { get; set; }
    }
}
