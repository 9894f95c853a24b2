using System.IO;
using System.Linq;
using System.Xml.Linq;
using ComponentSync.Core.Configuration;
using ComponentSync.Core.Export;
using Xunit;

namespace Sync.Tests
{
    public class ConfigurationTests
    {
        [Fact]
        public void SavedConfiguration_LoadsBackAsTheSameKindTablesAndMappings()
        {
            var configuration = ExecutorTests.ComponentConfiguration("http://127.0.0.1:1", Path.GetTempPath());
            var path = Path.GetTempFileName();

            configuration.SaveToFile(path);
            var loaded = SynchronizationConfiguration.LoadFromFile(path);

            Assert.IsType<ComponentSyncConfiguration>(loaded);
            Assert.Equal(configuration, loaded);
            Assert.Equal("MPN", ((ComponentDataSourceTable)loaded.DataSources["caps"].Tables["caps.csv"]).KeyParameter);
            File.Delete(path);
        }

        [Fact]
        public void ServerImportConfiguration_NamesEachEntityAfterItsCsvFileAndKeysOnlyTheKeyParameter()
        {
            var configuration = ExecutorTests.ComponentConfiguration("http://127.0.0.1:1", Path.GetTempPath());
            var path = Path.GetTempFileName();

            EisConfigurationExporter.Export(configuration, path);

            XNamespace common = "dm-config-common";
            var entity = XDocument.Load(path).Descendants("{dm-config}Entity").Single();
            Assert.Equal("caps.caps.csv", (string)entity.Attribute("plmType"));
            Assert.Equal("Lib/Caps", entity.Descendants("{dm-config}Folder").Single().Value);
            var attributes = entity.Descendants(common + "Attribute").ToList();
            Assert.Equal(new[] { "MPN", "Value" }, attributes.Select(a => a.Element(common + "Key").Value));
            Assert.Equal("1", (string)attributes[0].Attribute("primaryKeyOrdinal"));
            Assert.Null(attributes[1].Attribute("primaryKeyOrdinal"));
            Assert.Equal("${attribute.Value}", attributes[1].Element(common + "Value").Value);
            Assert.Equal("revision", (string)attributes[1].Attribute("attributeType"));
            File.Delete(path);
        }

        [Fact]
        public void RenamingAMapping_ReportsTheOldMappingRemovedOnce()
        {
            var configuration = ExecutorTests.ComponentConfiguration("http://127.0.0.1:1", Path.GetTempPath());
            var mappings = configuration.DataSources["caps"].Tables["caps.csv"].ParameterMappings;
            int removed = 0, added = 0;
            configuration.ParameterMappingRemoved += (s, e) => removed++;
            configuration.ParameterMappingAdded += (s, e) => added++;

            mappings.Set("Value", "Capacitance", "Value", "Text", true);

            Assert.Equal(1, removed);
            Assert.Equal(1, added);
            Assert.Equal(new[] { "MPN", "Capacitance", "Comment" }, mappings.Select(m => m.ParameterName));
        }
    }
}
