using System;
using System.IO;
using ComponentSync.Core.Configuration;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Sync.Tests
{
    public class ExecutorTests
    {
        internal static ComponentSyncConfiguration ComponentConfiguration(string address, string folder)
        {
            var configuration = new ComponentSyncConfiguration { Destination = new ServerInfo(address, "Local", null, false, "ann", "secret", false) };
            var dataSource = configuration.DataSources.AddDatabaseDataSource(
                $"Provider=Microsoft.ACE.OLEDB.12.0;Data Source={folder};Extended Properties=\"text;HDR=Yes;FMT=Delimited\"", "caps");
            var table = (ComponentDataSourceTable)dataSource.Tables.Add("caps.csv");
            table.SetComponentProperties("Capacitor", "CMP-TPL-1", @"Lib\Caps", "MPN", "Basic", "1-Level");
            table.ParameterMappings.Add("MPN", "MPN", "Text", false);
            table.ParameterMappings.Add("Value", "Value", "Text", true);
            table.ParameterMappings.Add("Comment", null, "Text", false);
            return configuration;
        }

        private static string Save(SynchronizationConfiguration configuration, string folder, string extension)
        {
            var path = Path.Combine(folder, "lib-" + Guid.NewGuid().ToString("N") + extension);
            configuration.SaveToFile(path);
            return path;
        }

        [Fact]
        public void ComponentSync_ReadsItsConfigurationSignsInAndStopsAtTheLicenceCheck()
        {
            using (var run = new SyncRun("DBLibSyncSupport=True"))
            {
                File.WriteAllText(Path.Combine(run.Folder, "caps.csv"), "MPN,Value,Comment\nGRM155,10n,C0402\n");
                run.Execute(Save(ComponentConfiguration(run.Address, run.Folder), run.Folder, ".CmpSync"));

                Assert.NotEqual(0, run.ExitCode);
                Assert.Contains("Component Sync feature is not allowed.", run.Output);
                Assert.Contains("|INFO|ComponentSyncExecutor|Login to the server: " + run.Address, run.Log);
                Assert.Contains("|FATAL|ComponentSyncExecutor|Component Sync feature is not allowed.", run.Log);
                Assert.Single((JObject)run.Host.State["Sessions"]);
                // The tables are read only after a granted login.
                Assert.DoesNotContain("Extracting data", run.Log);
            }
        }

        [Fact]
        public void ComponentSync_ServerWithoutDatabaseLibrarySync_IsRefusedBeforeTheLicenceCheck()
        {
            using (var run = new SyncRun(""))
            {
                run.Execute(Save(ComponentConfiguration(run.Address, run.Folder), run.Folder, ".CmpSync"));

                Assert.NotEqual(0, run.ExitCode);
                Assert.Contains("|FATAL|ComponentSyncExecutor|Component Sync feature is not supported.", run.Log);
            }
        }

        [Fact]
        public void PartSync_ReadsItsConfigurationSignsInAndStopsAtTheLicenceCheck()
        {
            using (var run = new SyncRun("DBLibSyncSupport=True\\nSupplyChainCustomSources=True"))
            {
                File.WriteAllText(Path.Combine(run.Folder, "parts.csv"), "Maker,MPN,Price\nMurata,GRM155,0.01\n");
                var configuration = new PartSyncConfiguration { Destination = new ServerInfo(run.Address, "Local", null, false, "ann", "secret", false) };
                var dataSource = configuration.DataSources.AddDatabaseDataSource(
                    $"Provider=Microsoft.ACE.OLEDB.12.0;Data Source={run.Folder};Extended Properties=\"text;HDR=Yes;FMT=Delimited\"", "parts");
                var table = (PartDataSourceTable)dataSource.Tables.Add("parts.csv");
                table.PlmInstanceId = "PLM-1";
                table.ParameterMappings.Add(PlmPartParameters.ManufacturerName, "Maker", "Text", false);
                table.ParameterMappings.Add(PlmPartParameters.ManufacturerPartNumber, "MPN", "Text", false);

                run.Execute(Save(configuration, run.Folder, ".PrtSync"));

                Assert.NotEqual(0, run.ExitCode);
                Assert.Contains("Part Sync feature is not allowed.", run.Output);
                Assert.Contains("|FATAL|PlmPartSyncClientFactory|Part Sync feature is not allowed.", run.Log);
                Assert.Single((JObject)run.Host.State["Sessions"]);
            }
        }

        [Fact]
        public void Executor_WithoutTheConfigurationArgument_FailsWithItsOwnError()
        {
            using (var run = new SyncRun(""))
            {
                run.Execute();

                Assert.NotEqual(0, run.ExitCode);
                Assert.Contains("Incorrect number of arguments", run.Output);
            }
        }

        [Fact]
        public void Executor_ConfigurationWithUnknownDataSourceType_ReportsThatItCannotOpenIt()
        {
            using (var run = new SyncRun(""))
            {
                var path = Path.Combine(run.Folder, "odbc-" + Guid.NewGuid().ToString("N") + ".CmpSync");
                File.WriteAllText(path, "<SyncConfiguration Version=\"1.0\" Kind=\"ComponentsSynchronization\"><DataSources>" +
                                        "<DataSource Type=\"OdbcDataSource\" Name=\"db\" /></DataSources></SyncConfiguration>");

                run.Execute(path);

                Assert.NotEqual(0, run.ExitCode);
                Assert.Contains("Error opening configuration file '" + path + "'", run.Output);
                Assert.Contains("Not supported type of DataSourceStoreData: 'OdbcDataSource'", run.Log);
                Assert.Null(run.Host.State["Sessions"]);
            }
        }
    }
}
