/*
 * Picks the supplier reader for a table: a MultiColumnSupplierReader when the table reports more
 * than one manufacturer, otherwise a SimpleSupplierReader; a null table throws
 * ArgumentNullException.
 */
using PartSource.Odbc.Settings;
using System;
using System.Linq;

namespace PartSource.Odbc.SupplierReader
{
    internal class FactorySupplierReader
    {
        public static SupplierReader CreateSupplierReader(OdbcSettingsTable settingsTable)
        {
            if (settingsTable == null)
            {
                throw new ArgumentNullException("settingsTable");
            }

            if (settingsTable.GetManufacturers().Count() > 1)
            {
                return new MultiColumnSupplierReader(settingsTable);
            }

            return new SimpleSupplierReader(settingsTable);
        }   
    }
}
