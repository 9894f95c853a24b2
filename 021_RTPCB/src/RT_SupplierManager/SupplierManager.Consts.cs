/*
 * Holds constants used when mapping supplier data onto components. These are parameter names, a
 * pricing separator, and three read-only tables keyed by TSourceRelationshipAttribute: display
 * captions, default visibility and default suffix flags. The three tables cover the same nine
 * attributes, so a lookup by any of them succeeds in each table.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using RT_Supplier;
using RT_Workspace;

namespace RT_SupplierManager
{
    public class Consts
    {
        public const string cDigiKeyPartNumberParameterName = "DigiKeyPartNumber";
        /// <summary>
        /// The names contain a "%d" placeholder for a link index. .NET string.Format does not treat
        /// "%d" specially, so the caller must substitute the number itself before using the name.
        /// </summary>
        public const string cComponentLinkURLParameterName = "ComponentLink%dURL";
        public const string cComponentLinkDescriptionParameterName = "ComponentLink%dDescription";

        /// <summary>
        /// Character between a name and its value in pricing text, e.g. the "=" in "name=value".
        /// </summary>
        public const char cPricingNameValueSeparator = '=';

        /// <summary>
        /// Wrapped in ReadOnlyDictionary so callers cannot change the shared table. The indexer
        /// throws KeyNotFoundException for an attribute missing from the map, so a new attribute
        /// must be added to all three tables.
        /// </summary>
        public static readonly IReadOnlyDictionary<TSourceRelationshipAttribute, string>
            cSourceRelationshipAttributeCaptions =
                new ReadOnlyDictionary<TSourceRelationshipAttribute, string>(
                    new Dictionary<TSourceRelationshipAttribute, string>()
                    {
                        {TSourceRelationshipAttribute.sraSupplier, "Supplier"},
                        {TSourceRelationshipAttribute.sraSupplierPartNumber, "Supplier Part Number"},
                        {TSourceRelationshipAttribute.sraManufacturer, "Manufacturer"},
                        {TSourceRelationshipAttribute.sraManufacturerPartNumber, "Manufacturer Part Number"},
                        {TSourceRelationshipAttribute.sraRoHS, "RoHS"},
                        {TSourceRelationshipAttribute.sraDescription, "Description"},
                        {TSourceRelationshipAttribute.sraCategory, "Category"},
                        {TSourceRelationshipAttribute.sraPricing, "Pricing"},
                        {TSourceRelationshipAttribute.sraStock, "Stock"},
                    }
                );

        /// <summary>
        /// Only the supplier part number is visible by default. The other eight attributes start
        /// hidden.
        /// </summary>
        public static readonly IReadOnlyDictionary<TSourceRelationshipAttribute, bool>
            cSourceRelationshipAttributeDefaultVisibility =
                new ReadOnlyDictionary<TSourceRelationshipAttribute, bool>(
                    new Dictionary<TSourceRelationshipAttribute, bool>()
                    {
                        {TSourceRelationshipAttribute.sraSupplier, false},
                        {TSourceRelationshipAttribute.sraSupplierPartNumber, true},
                        {TSourceRelationshipAttribute.sraManufacturer, false},
                        {TSourceRelationshipAttribute.sraManufacturerPartNumber, false},
                        {TSourceRelationshipAttribute.sraRoHS, false},
                        {TSourceRelationshipAttribute.sraDescription, false},
                        {TSourceRelationshipAttribute.sraCategory, false},
                        {TSourceRelationshipAttribute.sraPricing, false},
                        {TSourceRelationshipAttribute.sraStock, false},
                    }
                );

        /// <summary>
        /// By default the suffix flag is true for supplier, supplier part number, pricing and
        /// stock, and false for the other five attributes.
        /// </summary>
        public static readonly IReadOnlyDictionary<TSourceRelationshipAttribute, bool>
            cSourceRelationshipAttributeDefaultSuffix =
                new ReadOnlyDictionary<TSourceRelationshipAttribute, bool>(
                    new Dictionary<TSourceRelationshipAttribute, bool>()
                    {
                        {TSourceRelationshipAttribute.sraSupplier, true},
                        {TSourceRelationshipAttribute.sraSupplierPartNumber, true},
                        {TSourceRelationshipAttribute.sraManufacturer, false},
                        {TSourceRelationshipAttribute.sraManufacturerPartNumber, false},
                        {TSourceRelationshipAttribute.sraRoHS, false},
                        {TSourceRelationshipAttribute.sraDescription, false},
                        {TSourceRelationshipAttribute.sraCategory, false},
                        {TSourceRelationshipAttribute.sraPricing, true},
                        {TSourceRelationshipAttribute.sraStock, true},
                    }
                );
    }
}
