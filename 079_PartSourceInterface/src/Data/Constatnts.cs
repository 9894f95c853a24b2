using System;

namespace PartSource.Interface.Data
{
    /// <summary>
    /// Option names checked case-insensitively by OptionsExtension.
    /// </summary>
    public class Constatnts
    {
        //Obsolete.Should try improve the OPTIONS value definition in the further
        //Option Format should be OptionName:OptionValue
        public const string OptionIncludeManufacturerParts = "IncludeManufacturerParts";

        /// <summary>
        /// The value spells "Manufacture", not "Manufactur", so compare against the constant, not
        /// the member name.
        /// </summary>
        public const string OptionIncludeManufacturDocuments = "IncludeManufactureDocuments";

        public const string OptionIncludeManufacturParameters = "IncludeManufactureParameters";

        public const string OptionIncludeManufacturerAliases = "IncludeManufacturerAliases";

        public const string OptionIncludeSupplierParts = "IncludeSupplierParts";

        public const string OptionIncludeSupplierParameters = "IncludeSupplierParameters";

        public const string OptionIncludeSupplierStocks = "IncludeSupplierStocks";

        public const string OptionIncludeSupplierPrices = "IncludeSupplierPrices";

        //This option will cause the MarketData populate in super PartItems.
        //While in the normal case, the PartItems in SuperPart is just depending on the
        //part choice which is linked to this Supercomponent
        public const string OptionIncludeDirectAPIResult = "IncludeDirectAPIResult";
    }
}
