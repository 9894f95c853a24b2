namespace Melnotro.BOM.Export.Exporters
{
    using System.IO;
    using System.Text;
    using Schema;

    internal sealed class XslGridWriter : AbstractXmlGridWriter
    {
        private const string NsXsl = "http://www.w3.org/1999/XSL/Transform";

        public XslGridWriter(Stream stream, BomGrid grid)
            : base(stream, grid, Encoding.UTF8)
        {
        }

        public override void WriteDocument()
        {
            WriteStartDocument();

            // xsl:stylesheet root element
            WriteStartElement("xsl", "stylesheet", NsXsl);
            WriteAttributeString("version", "1.0");

            // xsl:template element
            WriteStartElement("template", NsXsl);
            WriteAttributeString("match", "/");

            // html out element
            WriteStartElement("html");

            // head element
            WriteStartElement("head");

            // meta element
            WriteStartElement("meta");
            WriteAttributeString("charset", "utf-8");
            WriteEndElement();

            WriteStartElement("title");
            WriteValue("Bill of Materials");
            WriteEndElement();

            WriteEndElement(); // head

            WriteStartElement("body");
            WriteStartElement("table");
            WriteAttributeString("style", "font:8pt Segoe UI");
            WriteAttributeString("border", "1");
            WriteAttributeString("cellspacing", "0");
            WriteAttributeString("cellpadding", "1");
            WriteAttributeString("bgcolor", "#FFFFFF");

            // First out thead element
            WriteStartElement("thead");
            WriteAttributeString("style", "font:bold; background-color:#C0C0C0");

            // First out tr element
            WriteStartElement("tr");
            WriteAttributeString("valign", "top");

            // xsl:for-each actually for COLUMNS/COLUMN
            WriteStartElement("for-each", NsXsl);
            WriteAttributeString("select", "/GRID/COLUMNS/COLUMN");

            // td element
            WriteStartElement("td");
            WriteAttributeString("align", "center");

            // xsl:attribute
            WriteStartElement("attribute", NsXsl);
            WriteAttributeString("name", "width");

            // xsl:value-of
            WriteStartElement("value-of", NsXsl);
            WriteAttributeString("select", "@Width");
            WriteEndElement(); // xsl:value-of

            WriteEndElement(); // xsl:attribute

            // xsl:value-of
            WriteStartElement("value-of", NsXsl);
            WriteAttributeString("select", "@Caption");
            WriteEndElement(); // xsl:value-of

            WriteEndElement(); // td

            WriteEndElement(); // xsl:for-each actually for COLUMNS/COLUMN

            WriteEndElement(); // First out tr element

            WriteEndElement(); // First out thead element

            // Second out tbody element
            WriteStartElement("tbody");

            // Second xsl:for-each - ROW
            WriteStartElement("for-each", NsXsl);
            WriteAttributeString("select", "/GRID/ROWS/ROW");

            // Second out tr element
            WriteStartElement("tr");
            WriteAttributeString("valign", "top");

            // For every column in the header
            foreach (var column in Grid.Columns)
            {
                WriteStartElement("td"); // Second td element

                // Numeric columns are right-aligned and all others left-aligned.
                var textAlign = column.Type == BomParameterType.NumberInt || column.Type == BomParameterType.NumberFloat ? "right" : "left";
                WriteAttributeString("align", textAlign);

                // Value of the column
                WriteStartElement("value-of", NsXsl);
                // Body cells are generated when the stylesheet is written, with one select per
                // column id.
                WriteAttributeString("select", $"@{column.Id}");
                WriteEndElement();

                // Value is empty
                WriteStartElement("if", NsXsl);
                WriteAttributeString("test", $"@{column.Id}[.='']");
                // A non-breaking space keeps an empty cell from collapsing.
                WriteRaw("&#160;"); // just a space, non-break to preserve the row height for this cell, for example
                WriteEndElement(); // xsl:if

                WriteEndElement(); // Second td element
            }

            // WriteEndDocument closes every element that is still open, from tr up to stylesheet.
            WriteEndDocument();
        }
    }
}
