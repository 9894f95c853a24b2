/*
 * Writes the grid as a UTF-8 XML document: an optional stylesheet processing instruction, an
 * inline DTD describing the GRID structure, then a GRID element holding one band, the column list
 * and one ROW per component. Each column's unique Id serves both as the COLUMN Name and as the
 * attribute name carrying that column's value on every ROW, so the DTD declares one ROW attribute
 * per column. WriteDocument fixes the order: start document, instruction, doctype, root element,
 * end.
 */
namespace Melnotro.BOM.Export.Exporters
{
    using System;
    using System.IO;
    using System.Text;

    internal sealed class XmlGridWriter : AbstractXmlGridWriter
    {
        private readonly string xslFilePath;

        public XmlGridWriter(Stream stream, BomGrid grid, string xslFilePath = null)
            : base(stream, grid, Encoding.UTF8)
        {
            this.xslFilePath = xslFilePath;
        }

        public override void WriteDocument()
        {
            WriteStartDocument();

            if (!string.IsNullOrEmpty(this.xslFilePath))
            {
                // Only the file name goes into href, so the stylesheet is resolved relative to the
                // XML file, which expects both in one directory.
                WriteProcessingInstruction("xml-stylesheet", "type=\"text/xsl\" href=\"" + Path.GetFileName(this.xslFilePath) + "\"");
            }

            WriteHeader();
            WriteGrid();

            WriteEndDocument();
        }

        private void WriteHeader()
        {
            // The internal subset starts with a newline and each declaration sits on its own line,
            // indented by the writer's indent settings.
            var docTypeItems = new StringBuilder(Environment.NewLine);

            void AddItem(string item)
            {
                docTypeItems.AppendLine(new string(this.IndentChar, Indentation) + item);
            }

            AddItem("<!ELEMENT GRID (BANDS, COLUMNS, ROWS*)>");
            AddItem("<!ATTLIST GRID ExportVersion CDATA #REQUIRED>");

            AddItem("<!ELEMENT BANDS (BAND*)>");
            AddItem("<!ELEMENT BAND EMPTY>");
            AddItem("<!ATTLIST BAND Index CDATA #REQUIRED>");
            AddItem("<!ATTLIST BAND Caption CDATA #IMPLIED>");

            AddItem("<!ELEMENT COLUMNS (COLUMN*)>");
            AddItem("<!ELEMENT COLUMN EMPTY>");
            AddItem("<!ATTLIST COLUMN Name CDATA #REQUIRED>");
            AddItem("<!ATTLIST COLUMN Caption CDATA #IMPLIED>");
            AddItem("<!ATTLIST COLUMN Index CDATA #REQUIRED>");
            AddItem("<!ATTLIST COLUMN BandIndex CDATA #REQUIRED>");
            AddItem("<!ATTLIST COLUMN RowIndex CDATA #REQUIRED>");
            AddItem("<!ATTLIST COLUMN ColIndex CDATA #REQUIRED>");
            AddItem("<!ATTLIST COLUMN Width CDATA #IMPLIED>");

            AddItem("<!ELEMENT GROUP (GROUP*, ROW*)>");
            AddItem("<!ATTLIST GROUP GroupText CDATA #IMPLIED>");

            AddItem("<!ELEMENT ROWS (ROW*)>");
            AddItem("<!ELEMENT ROW EMPTY>");

            // For every column add its row attribute
            foreach (var item in Grid.Columns)
            {
                // Column ids become attribute names, so e.g. an id Comment yields <!ATTLIST ROW
                // Comment CDATA #IMPLIED>.
                AddItem($"<!ATTLIST ROW {item.Id} CDATA #IMPLIED>");
            }

            WriteDocType("GRID", null, null, docTypeItems.ToString());
        }

        private void WriteGrid()
        {
            WriteStartElement("GRID");
            {
                WriteAttributeString("ExportVersion", "1.0");
                WriteBands();
                WriteColumns();
                WriteRows();
            }

            WriteEndElement();
        }

        private void WriteBands()
        {
            WriteStartElement("BANDS"); // <BANDS>

            WriteStartElement("BAND"); // <BAND>
            {
                // A single band with index 0 and an empty caption; every column refers to it
                // through BandIndex 0.
                WriteAttributeString("Index", "0");
                WriteAttributeString("Caption", "");
            }

            WriteEndElement(); // </BAND>

            WriteEndElement(); // </BANDS>
        }

        private void WriteColumns()
        {
            WriteStartElement("COLUMNS"); // <COLUMNS>

            var colIndex = 0;
            foreach (var column in Grid.Columns)
            {
                WriteStartElement("COLUMN"); // <COLUMN>
                {
                    WriteAttributeString("Name", column.Id);
                    WriteAttributeString("Caption", column.Caption);
                    // With one band and one header row, Index and ColIndex carry the same running
                    // position: 0, 1, 2 and so on.
                    WriteAttributeString("Index", $"{colIndex}");
                    WriteAttributeString("BandIndex", "0");
                    WriteAttributeString("RowIndex", "0");
                    WriteAttributeString("ColIndex", $"{colIndex}");
                    // Width is already positive, since Column replaces non-positive widths with
                    // 100.
                    WriteAttributeString("Width", $"{column.Width}");
                }

                WriteEndElement(); // </COLUMN>

                colIndex++;
            }

            WriteEndElement(); // </COLUMNS>
        }

        private void WriteRows()
        {
            WriteStartElement("ROWS"); // <ROWS>

            foreach (var row in Grid.Rows)
            {
                WriteStartElement("ROW"); // <ROW>

                foreach (var item in row.Values)
                {
                    // Each value is converted to text and stored under its column's Id attribute,
                    // which is how the stylesheet's @Id selects find it.
                    WriteAttributeString(item.Column.Id, ConvertFrom<object>.ToString(item.Value));
                }

                WriteEndElement(); // </ROW>
            }

            WriteEndElement(); // </ROWS>
        }
    }
}
