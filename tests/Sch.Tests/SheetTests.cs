using System;
using System.IO;
using System.Linq;
using Melnotro.Sch.DataModel;
using Melnotro.Sch.DataModel.Objects;
using RT_SchDataModel;
using Rt_Schematic;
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
    }
}
