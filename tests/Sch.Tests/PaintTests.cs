using System.Drawing;
using System.Linq;
using Melnotro.GeometryMaker;
using Melnotro.Sch.Painter;
using Rt_Schematic;
using SCHInterfaces;
using SharpDX.Mathematics.Interop;
using Xunit;

namespace Sch.Tests
{
    /// <summary>
    /// The geometry the painter (046) computes for a sheet, recorded by GeometryMaker (032) and
    /// presented to a recording canvas. Text is measured with GDI+ here
    /// (MeasuringMaker), since GeometryMaker measures with WPF, which Mono lacks.
    /// </summary>
    public class PaintTests
    {
        private static readonly RawRectangleF Everything = new RawRectangleF(-1e10f, -1e10f, 1e10f, 1e10f);

        private static SchPainterContext NewContext(I2DGeometryMaker maker, ISchDocument document)
        {
            return new SchPainterContext
            {
                Settings = new SchPainterSettings(),
                Graphics = maker,
                DrawGroup = maker.CreateOrFindGroup(null, SchematicConstants.DocumentMainGroup),
                DrawProperties = new SchDrawProperties { OwnerDocument = document, DocumentAreaColor = Color.White },
                Preferences = Defaults<IPreferences>.Create(),
                FontManager = Defaults<ISch_FontManager>.Create(),
            };
        }

        private static MeasuringMaker PaintSheet(SchematicFixture s)
        {
            var document = (ISchDocument)s.EngineObjects[0];
            var maker = new MeasuringMaker();
            var context = NewContext(maker, document);
            DrawGraphObjectBase.Export_ToScreen_Show(context, DrawObjectInfo.GetObjectInfo(context, document), false, false, true);
            return maker;
        }

        private static string Points(RawVector2[] line) => string.Join(" ", line.Select(p => $"{p.X / SchematicFixture.Grid},{p.Y / SchematicFixture.Grid}"));

        [Fact]
        public void Painting_the_sheet_gives_wire_pin_port_and_text_geometry()
        {
            var maker = PaintSheet(new SchematicFixture(wrapInEngineObjects: true));
            var canvas = new RecordingGraphics();

            maker.Present(canvas, Everything, 1f);

            var lines = canvas.Polylines.Select(Points).ToList();
            Assert.Contains("1,2 0,2 0,5", lines);          // the wire through its three vertices
            Assert.Contains("2,2 1,2", lines);              // pin 1 points left from the body
            Assert.Contains("4,2 5,2", lines);              // pin 2 points right
            Assert.Contains("0,4.5 0,5.5 3,5.5 3,4.5", lines); // the port's box, one grid high
            Assert.Contains("NET1", canvas.Strings);
            Assert.Contains("IN1", canvas.Strings);
        }

        [Fact]
        public void A_no_erc_marker_on_the_sheet_is_drawn()
        {
            var maker = PaintSheet(new SchematicFixture(wrapInEngineObjects: true, withNoErc: true));
            var canvas = new RecordingGraphics();

            maker.Present(canvas, Everything, 1f);

            var lines = canvas.Polylines.Select(Points).ToList();
            Assert.Contains("5.8,5.8 6.2,6.2", lines);      // the default cross marker at 6,6
            Assert.Contains("5.8,6.2 6.2,5.8", lines);
        }

        [Fact]
        public void A_wire_outside_any_document_is_not_drawn()
        {
            var s = new SchematicFixture(wrapInEngineObjects: true);
            var wire = (IGraphicalObject)s.EngineObjects.First(o => o.GetState_ObjectId() == TObjectId.eWire);
            var maker = new MeasuringMaker();
            var context = NewContext(maker, null);

            DrawGraphObjectBase.Export_ToScreen_Show(context, DrawObjectInfo.GetObjectInfo(context, wire), false, false, true);
            var canvas = new RecordingGraphics();
            maker.Present(canvas, Everything, 1f);

            Assert.Empty(canvas.Calls);
        }
    }
}
