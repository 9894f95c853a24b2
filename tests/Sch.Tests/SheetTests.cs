using System;
using System.IO;
using System.Linq;
using Melnotro.Sch.DataModel;
using Melnotro.Sch.DataModel.EngineObjects;
using Melnotro.Sch.DataModel.EngineObjects.BaseObjects;
using Melnotro.Sch.DataModel.Objects;
using RT_SchDataModel;
using Rt_Schematic;
using SCHInterfaces;
using Xunit;

namespace Sch.Tests
{
    /// <summary>
    /// Building a schematic sheet in memory and writing it to a file and reading it back, through
    /// the data model's own exporter and importer.
    /// </summary>
    public class SheetTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "SchTests_" + Guid.NewGuid().ToString("N"));

        public SheetTests() => Directory.CreateDirectory(folder);

        public void Dispose()
        {
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        [Fact]
        public void Build_sheet_holds_part_with_pins_wire_label_and_port()
        {
            var s = new SchematicFixture();

            Assert.Equal(4, s.Sheet.Count());                      // part, wire, net label, port
            Assert.Same(s.Part, s.Sheet.GetAt(0));
            Assert.Equal(TObjectId.eSheet, s.Sheet.GetObjectID());
            var pins = Enumerable.Range(0, s.Part.Count()).Select(s.Part.GetAt).OfType<ISchDataPin>().ToList();
            Assert.Equal(new[] { "1", "2" }, pins.Select(p => p.GetDesignator()));
            Assert.Same(s.Part, s.Pin1.GetOwnerContainer());
            Assert.Equal(3, s.Wire.GetVertices().Count());
        }

        [Fact]
        public void Ascii_file_round_trip_keeps_the_objects_and_their_values()
        {
            var s = new SchematicFixture();
            var file = Path.Combine(folder, "sheet.SchDoc");

            Assert.True(SchDataModel.Instance.ExportObject(s.Sheet, file, TSerializerType.eParametersAscii, TFileFormatVersion.eV5, null, out var exportError), exportError);
            var text = File.ReadAllText(file);
            Assert.Contains("HEADER=Cylelor for Windows - Schematic Capture Ascii File Version 5.0", text);
            Assert.Contains("NET1", text);

            var copy = (ISchDataSheet)SchDataModel.Instance.CreateDataModelObject(null, TObjectId.eSheet);
            Assert.True(SchDataModel.Instance.ImportObject(copy, file, TSerializerType.eParametersAscii, TFileFormatVersion.eV5, null, out var importError), importError);

            Assert.Equal(4, copy.Count());
            var part = Assert.IsAssignableFrom<ISchDataComponent>(copy.GetAt(0));
            Assert.Equal("RES", part.GetLibReference());
            var pins = Enumerable.Range(0, part.Count()).Select(part.GetAt).OfType<ISchDataPin>().ToList();
            Assert.Equal(2, pins.Count);
            Assert.Equal("A", pins[0].GetName());
            Assert.Equal("2", pins[1].GetDesignator());
            Assert.Equal(SchematicFixture.Loc(4, 2).X, pins[1].GetLocation().X);
            Assert.Equal(TRotationBy90.eRotate180, pins[0].GetOrientation());

            var wire = Assert.IsAssignableFrom<ISchDataWire>(copy.GetAt(1));
            Assert.Equal(3, wire.GetVertices().Count());
            Assert.Equal(SchematicFixture.Loc(0, 5).Y, wire.GetVertices().GetLocation(3).Y);

            var label = Assert.IsAssignableFrom<ISchDataNetLabel>(copy.GetAt(2));
            Assert.Equal("NET1", label.GetText());
            var port = Assert.IsAssignableFrom<ISchDataPort>(copy.GetAt(3));
            Assert.Equal("IN1", port.GetName());
            Assert.Equal(SchematicFixture.Loc(0, 5).Y, port.GetLocation().Y);
        }

        [Fact]
        public void Moving_a_part_child_behind_or_before_a_later_child_puts_it_next_to_that_child()
        {
            var part = new SchDataMultiComponent((ISch_BasicContainer)null, TObjectId.eSchComponent);
            var a = SchDataModel.Instance.CreateDataModelObject(null, TObjectId.eRectangle);
            var b = SchDataModel.Instance.CreateDataModelObject(null, TObjectId.eLine);
            var c = SchDataModel.Instance.CreateDataModelObject(null, TObjectId.eArc);
            part.Add(a);
            part.Add(b);
            part.Add(c);

            part.MoveObjectBeforeReference(a, c);
            Assert.Equal(new[] { b, a, c }, Enumerable.Range(0, part.Count()).Select(part.GetAt));

            part.MoveObjectBehindReference(a, c);
            Assert.Equal(new[] { b, c, a }, Enumerable.Range(0, part.Count()).Select(part.GetAt));
        }

        [Fact]
        public void A_copy_of_a_multi_part_component_leaves_the_original_children_alone()
        {
            var part = new SchDataMultiComponent((ISch_BasicContainer)null, TObjectId.eSchComponent);
            var body = (ISchDataRectangle)SchDataModel.Instance.CreateDataModelObject(null, TObjectId.eRectangle);
            part.Add(body);

            var copy = (ISchDataContainer)part.Replicate();

            Assert.Same(part, body.GetOwnerContainer());
            Assert.Equal(0, part.IndexOf(body));
            Assert.Equal(1, copy.Count());
            Assert.NotSame(body, copy.GetAt(0));
            Assert.Same(copy, copy.GetAt(0).GetOwnerContainer());
        }

        [Fact]
        public void Import_of_a_missing_file_fails_with_a_message()
        {
            var sheet = (ISchDataSheet)SchDataModel.Instance.CreateDataModelObject(null, TObjectId.eSheet);

            bool ok = SchDataModel.Instance.ImportObject(sheet, Path.Combine(folder, "none.SchDoc"), TSerializerType.eParametersAscii, TFileFormatVersion.eV5, null, out var error);

            Assert.False(ok);
            Assert.False(string.IsNullOrEmpty(error));
            Assert.Equal(0, sheet.Count());
        }

        [Fact]
        public void Export_of_an_object_that_is_not_a_document_is_refused()
        {
            var s = new SchematicFixture();

            bool ok = SchDataModel.Instance.ExportObject(s.Wire, Path.Combine(folder, "wire.SchDoc"), TSerializerType.eParametersAscii, TFileFormatVersion.eV5, null, out var error);

            Assert.False(ok);
            Assert.Contains("not supported", error);
        }

        [Fact]
        public void The_old_ascii_reader_cannot_write()
        {
            var s = new SchematicFixture();

            bool ok = SchDataModel.Instance.ExportObject(s.Sheet, Path.Combine(folder, "v4.asc"), TSerializerType.eAscii, TFileFormatVersion.eV5, null, out var error);

            Assert.False(ok);
            Assert.Contains("Read mode only", error);
        }

        [Fact]
        public void Crossovers_of_the_last_segment_are_read_by_their_1_based_index()
        {
            var crossOvers = new CrossOversArray();
            crossOvers.SetState_SegmentCrossOverCount(1, 2);

            Assert.Equal(2, crossOvers.GetState_SegmentCrossOverArrayAt(1).GetLocationCount());
        }

        [Fact]
        public void Clicking_off_a_selected_polygon_deselects_it()
        {
            var polygon = (IPolygon)ObjectsFactory.Instance.CreateObjectById(TObjectId.ePolygon);
            polygon.SetState_VerticesCount(3);
            polygon.SetState_Vertex(1, SchematicFixture.Loc(0, 0));
            polygon.SetState_Vertex(2, SchematicFixture.Loc(10, 0));
            polygon.SetState_Vertex(3, SchematicFixture.Loc(0, 10));
            polygon.SetState_Selection(true);

            polygon.SetSelectionWithHitLocation(false, SchematicFixture.Loc(50, 50));

            Assert.False(polygon.GetState_Selection());
        }

        [Fact]
        public void Keeping_the_aspect_fits_the_image_inside_its_box()
        {
            var image = (SchImage)ObjectsFactory.Instance.CreateObjectById(TObjectId.eImage);
            image.SetState_Location(SchematicFixture.Loc(0, 0));
            image.SetState_Corner(SchematicFixture.Loc(4, 2));
            image.CreateNewBitmap();                                 // a square 1x1 picture

            image.SetState_KeepAspect(true);

            var box = image.GetState_OwnBoundingRectangle();
            Assert.Equal(SchematicFixture.Loc(2, 2).X, box.Right);
            Assert.Equal(SchematicFixture.Loc(2, 2).Y, box.Top);
        }

        [Fact]
        public void The_collapse_button_of_a_note_is_a_400000_square_inset_100000_from_its_top_left()
        {
            var note = (SchNote)ObjectsFactory.Instance.CreateObjectById(TObjectId.eNote);
            note.SetState_Location(SchematicFixture.Loc(0, 0));
            note.SetState_Corner(SchematicFixture.Loc(4, 2));

            var button = note.GetState_CollapseButtonRectangle();

            Assert.Equal(100000, button.Left);
            Assert.Equal(500000, button.Right);
            Assert.Equal(SchematicFixture.Loc(0, 2).Y - 100000, button.Top);
            Assert.Equal(SchematicFixture.Loc(0, 2).Y - 500000, button.Bottom);
        }

        // A new connector is 2000000 high with its connection in the middle, 1000000 from either
        // end, so its arcs have half that radius.
        [Fact]
        public void A_new_harness_connector_fits_its_arcs_to_the_centred_connection()
        {
            var connector = (SchHarnessConnector)ObjectsFactory.Instance.CreateObjectById(TObjectId.eHarnessConnector);

            Assert.Equal(1000000, connector.GetState_PrimaryConnectionPosition());
            Assert.Equal(500000, connector.GetState_ArcRadius());
        }
    }
}
