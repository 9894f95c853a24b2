/*
 * Holds one numbered manufacturer name and part-number pair, as parameter names and their source
 * column names.
 */
namespace PartSource.Odbc.Settings
{
    public class OdbcSettingsManufacturer
    {
        public string ParamNameManufacturerName { get; set; }

        public string ParamNameManufacturerPartNumber { get; set; }

        public string FieldNameManufacturerName { get; set; }

        public string FieldNameManufacturerPartNumber { get; set; }

    }
}
