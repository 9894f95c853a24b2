/*
 * Holds the XML element names used by the serialization attributes of the system BOM data classes,
 * so each tag is spelled once.
 */
namespace Melnotro.SystemBOM.DataModel
{
    internal static class ElementName
    {
        /// <summary>
        /// Root element of a serialized system BOM.
        /// </summary>
        public const string Grid = "GRID";
        public const string Bands = "BANDS";
        public const string Band = "BAND";
        public const string Columns = "COLUMNS";
        public const string Column = "COLUMN";
        public const string Rows = "ROWS";
        public const string Row = "ROW";
        public const string Manufacturers = "MANUFACTURERS";
        public const string ManufacturerData = "MANUFACTURERDATA";
        public const string Suppliers = "SUPPLIERS";
        public const string SupplierData = "SUPPLIERDATA";
    }
}
