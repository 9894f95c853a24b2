/*
 * Base for XML writers that render a BOM grid to a stream with two-space indentation; subclasses
 * produce the whole document in WriteDocument from Grid.
 */
namespace Melnotro.BOM.Export.Exporters
{
  using System.IO;
  using System.Text;
  using System.Xml;

  internal abstract class AbstractXmlGridWriter : XmlTextWriter
  {
    protected AbstractXmlGridWriter(Stream stream, BomGrid grid, Encoding encoding) : base(stream, encoding)
    {
      Grid = grid;

      Formatting = Formatting.Indented;
      IndentChar = ' ';
      Indentation = 2;
    }

    protected BomGrid Grid { get; }

    public abstract void WriteDocument();
  }
}
