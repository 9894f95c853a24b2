using System;
using System.IO;
using Melnotro.Csv;
using RT_CommonInterfaces;
using Xunit;

namespace HostParts.Tests
{
    /// <summary>
    /// The host's CSV reader and writer (013) made through its COM entry.
    /// </summary>
    public class CsvTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "HostParts.Tests." + Guid.NewGuid().ToString("N"));

        public CsvTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private class Strings : IStrings
        {
            private readonly System.Collections.Generic.List<string> items = new System.Collections.Generic.List<string>();
            public void Add(string argFieldDef) => items.Add(argFieldDef);
            public int GetCount() => items.Count;
            public string GetItem(int argI) => items[argI];
        }

        [Fact]
        public void Entry_WrittenFileReadsBackWithCommentsFieldsAndQuotedValues()
        {
            var file = Path.Combine(folder, "pins.csv");
            var entry = new Entry();

            var writer = entry.CreateWriter(file);
            writer.Open();
            writer.WriteLine("#Pin report");
            var names = new Strings();
            names.Add("Pin");
            names.Add("Net");
            writer.DefineFields(names);
            writer.AddRow();
            writer.FieldByName("pin").SetAsString("A1");
            writer.FieldByName("Net").SetAsString("VCC, \"main\"");
            writer.WriteRow();
            writer.AddRow();
            writer.FieldByName("Pin").SetAsString("B2");
            writer.WriteRow();
            writer.Close();

            var reader = entry.CreateReader(file);
            reader.Open();
            Assert.Equal("#Pin report" + Environment.NewLine, reader.GetHeader());
            Assert.Equal(2, reader.FieldCount());
            Assert.Equal("Net", reader.Fields(1).GetName());
            Assert.False(reader.GetEof());
            Assert.Equal("A1", reader.FieldByName("Pin").GetAsString());
            Assert.Equal("VCC, \"main\"", reader.FieldByName("Net").GetAsString());
            reader.Next();
            Assert.Equal("B2", reader.FieldByName("Pin").GetAsString());
            Assert.Equal("", reader.FieldByName("Net").GetAsString());
            reader.Next();
            Assert.True(reader.GetEof());
            reader.Close();
        }

        [Fact]
        public void Writer_DoesNotOverwriteAnExistingFile()
        {
            var file = Path.Combine(folder, "existing.csv");
            File.WriteAllText(file, "keep");

            var writer = new Entry().CreateWriter(file);

            Assert.Throws<Exception>(() => writer.Open());
            Assert.Equal("keep", File.ReadAllText(file));
        }
    }
}
