using System.Collections.Generic;

namespace Melnotro.Alnevio.Dto
{
    #region Response Data

    /// <summary>
    /// One facet in a faceted search, such as a manufacturer, a category or a parametric attribute,
    /// together with its candidate values.
    /// </summary>
    public class AttributeFilter
    {
        /// <summary>
        /// Identification code. It is name code for ParametricData. It is Id for Category and Manufacturer
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The visualized name of filter.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Enums: [” Manufacturer ”,” Category ”, “ParametricData”, “Price Range”, “Term”]
        /// </summary>
        public string Kind { get; set; }

        /// <summary>
        /// How many component contains this filter parameter. So far, we did not consider the currently selected filters.
        /// For example, if “LIFECYCLE = ACTIVE” has 1 and “LIFECYCLE = End of Life” has 0, it means there is one
        /// component has LIFECYCLE = ACTIVE.
        /// </summary>
        public int Count { get; set; }

        /// <summary>
        /// Is this filter one of the most relevant to display. For example, we don’t want to display price range and
        /// currency in the display, but we still keep them in the filter list for further decision.
        /// </summary>
        public bool IsMostRelevant { get; set; }

        /// <summary>
        /// List of attribute candidates for a Filter.  For example, “Pb Free”  is a filter name and with values like
        /// “Pb Free” , “LEAD CONTAINING”, “YES”,”NO”. Our system accepts zero,1,or multiple values as selected values
        /// to be included in a query. Also, a value could show as a candidate for several times if it has multiple units.
        /// For example,"Resistance" has “10 Ohms”,“100 Ohms” which are during many components. The value description
        /// will be different after we support unit conversion.
        /// </summary>
        public List<AttributeFilterValue> Values { get; set; }

        /// <summary>
        /// whether or not to support range search for a special Filter (attribute).
        /// </summary>
        public bool SupportRange { get; set; }
    }

    // filter candidate for a filter.
    public class AttributeFilterValue
    {
        //Identification code of a candidate.
        public string Id { get; set; }
        /// <summary>
        /// In default,  it returns the occurrence of the number of components contains this attribute.  In case under
        /// the condition of current query, this count of matched component is 0, it returns the occurrence of the total
        /// results of this value (without considering the query condition). Compared with Attribute.Count, same means
        /// click this won’t change the querying results; while different will change the query results.  
        /// </summary>
        public int Count { get; set; }
        /// <summary>
        /// The original string value of the candidate filter attribute, for instance “10 Ohms”.   
        /// </summary>
        public string Value { get; set; }
        /// <summary>
        /// The number for query. In our system, the query is based on number.
        /// </summary>
        public decimal RealValue { get; set; }
    }

    #endregion Response Data
}
