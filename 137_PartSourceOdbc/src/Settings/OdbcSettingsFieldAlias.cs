/*
 * Names a column and the parameter name reported for its value.
 */
namespace PartSource.Odbc.Settings
{
    public class OdbcSettingsFieldAlias
    {
        public string FieldName { get; set; }
        public string Alias { get; set; }
    }
}
