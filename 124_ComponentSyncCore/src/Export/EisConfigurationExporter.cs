/*
 * Writes an XML mapping file that describes, for each table of each data source, one Entity that
 * syncs only toward the Melnotro side: ToPlm is written with sync="false" and ToMelnotro with
 * sync="true". Each Entity carries the table's creation settings and one attribute per included
 * parameter mapping, whose value is a placeholder naming the CSV column. The Instance element
 * declares a "csv" driver, and the plmType of each Entity is the same name that
 * Utility.ToCsvFileName gives the table's CSV file, minus ".csv", which links the two. Elements
 * are opened and closed in strict nesting, so each WriteEndElement must stay paired with its
 * start.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using ComponentSync.Core.Configuration;

namespace ComponentSync.Core.Export
{
    public static class EisConfigurationExporter
    {
        public static void Export(ComponentSyncConfiguration componentSyncConfiguration, string eisConfigFilePath)
        {
            // The using block flushes and closes the file; an existing file at the path is
            // replaced, and no byte-order mark is written.
            using (XmlTextWriter xmlTextWriter = new XmlTextWriter(eisConfigFilePath, new UTF8Encoding(false)))
            {
                xmlTextWriter.Formatting = Formatting.Indented;
                // Passing true writes standalone="yes" in the XML declaration.
                xmlTextWriter.WriteStartDocument(true);
                xmlTextWriter.WriteStartElement("DMConfiguration");
                xmlTextWriter.WriteAttributeString("xmlns", "dm-config");
                // Declares the ns2 prefix used by the Attribute, Key and Value elements written
                // below.
                xmlTextWriter.WriteAttributeString("xmlns:ns2", "dm-config-common");
                xmlTextWriter.WriteAttributeString("id", "csv-generated");
                xmlTextWriter.WriteAttributeString("version", "1");

                xmlTextWriter.WriteStartElement("Instance");
                xmlTextWriter.WriteElementString("Driver", "csv");
                xmlTextWriter.WriteElementString("Url", string.Empty);
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("Schema");

                foreach (var dataSource in componentSyncConfiguration.DataSources)
                {
                    xmlTextWriter.WriteComment("DataSource: " + dataSource.Name);
                    // Every table must be a ComponentDataSourceTable; Cast throws
                    // InvalidCastException on any other kind.
                    foreach (ComponentDataSourceTable dataSourceTable in dataSource.Tables.Cast<ComponentDataSourceTable>())
                    {
                        xmlTextWriter.WriteStartElement("Entity");
                        xmlTextWriter.WriteAttributeString("melnotroType", dataSourceTable.ComponentType);
                        // Data source name, a dot, then table name: source "Lib" with table
                        // "Resistors" gives "Lib.Resistors", the CSV file "Lib.Resistors.csv"
                        // without its extension.
                        xmlTextWriter.WriteAttributeString("plmType", dataSourceTable.ToCsvFileNameWithoutExtension());
                        
                        xmlTextWriter.WriteStartElement("ToPlm");
                        xmlTextWriter.WriteAttributeString("sync", "false");
                        xmlTextWriter.WriteElementString("Attributes", string.Empty);
                        xmlTextWriter.WriteElementString("Options", string.Empty);
                        xmlTextWriter.WriteEndElement();

                        xmlTextWriter.WriteStartElement("ToMelnotro");
                        xmlTextWriter.WriteAttributeString("sync", "true");

                        xmlTextWriter.WriteStartElement("CreateInfo");
                        xmlTextWriter.WriteElementString("ComponentTemplate", dataSourceTable.ComponentTemplate);
                        xmlTextWriter.WriteElementString("RevisionNamingScheme", dataSourceTable.RevisionNamingScheme);
                        xmlTextWriter.WriteElementString("LifecycleDefinition", dataSourceTable.LifeCycleDefinition);
                        // Backslashes become forward slashes, so "Parts\Resistors" is written as
                        // "Parts/Resistors".
                        xmlTextWriter.WriteElementString("Folder", dataSourceTable.FolderPath?.Replace('\\', '/'));
                        xmlTextWriter.WriteEndElement();

                        xmlTextWriter.WriteStartElement("Attributes");

                        // Mappings with IsIncluded false are left out of the file entirely.
                        foreach (ParameterMapping parameterMapping in dataSourceTable.ParameterMappings.Where(c => c.IsIncluded))
                        {
                            xmlTextWriter.WriteStartElement("ns2:Attribute");
                            xmlTextWriter.WriteAttributeString("attributeType", parameterMapping.IsRevisionParameter ? "revision" : "item");
                            // Ordinal string equality decides the key; if no mapping matches
                            // KeyParameter, no attribute gets primaryKeyOrdinal, and if several
                            // share that name, each of them gets it.
                            if (parameterMapping.ParameterName == dataSourceTable.KeyParameter)
                            {
                                xmlTextWriter.WriteAttributeString("primaryKeyOrdinal", "1");
                            }
                            xmlTextWriter.WriteElementString("ns2:Key", parameterMapping.ParameterName);
                            // A column named "Value" gives "${attribute.Value}".
                            xmlTextWriter.WriteElementString("ns2:Value", "${attribute." + parameterMapping.ColumnName + "}");
                            xmlTextWriter.WriteEndElement();
                        }

                        // Closes Attributes; the Options element that follows is still inside
                        // ToMelnotro.
                        xmlTextWriter.WriteEndElement();
                        xmlTextWriter.WriteElementString("Options", string.Empty);

                        // Closes ToMelnotro; the next call closes Entity.
                        xmlTextWriter.WriteEndElement();

                        xmlTextWriter.WriteEndElement();
                    }
                }

                // Closes Schema.
                xmlTextWriter.WriteEndElement();

                // Closes DMConfiguration, the root element.
                xmlTextWriter.WriteEndElement();
                xmlTextWriter.WriteEndDocument();
            }
        }
    }
}
