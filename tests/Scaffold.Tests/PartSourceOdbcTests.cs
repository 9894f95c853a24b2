using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using PartSource.Interface.Data;
using PartSource.Interface.Preference;
using PartSource.Odbc;
using Xunit;

namespace Scaffold.Tests
{
    /// <summary>
    /// The ODBC part source (137) searching a database it reads through DbProviderFactories.
    /// OLE DB is Windows-only; under Mono the registered SQLite provider serves as the database.
    /// </summary>
    public class PartSourceOdbcTests
    {
        private class SettingsText : IPreferenceRepository
        {
            public string Text;
            public string LoadSettings() => Text;
            public void SaveSettings(string settings) => Text = settings;
        }

        private static string MakeDatabase()
        {
            var path = Path.Combine(Path.GetTempPath(), "odbc-parts-" + System.Guid.NewGuid().ToString("N") + ".db");
            using (var connection = DbProviderFactories.GetFactory("Mono.Data.Sqlite").CreateConnection())
            {
                connection.ConnectionString = "Data Source=" + path;
                connection.Open();
                var command = connection.CreateCommand();
                command.CommandText = "CREATE TABLE Parts (ID TEXT, MPN TEXT, MFR TEXT, DESCR TEXT);" +
                    "INSERT INTO Parts VALUES ('1', 'LM317T', 'Texas Instruments', 'Adjustable regulator');" +
                    "INSERT INTO Parts VALUES ('2', 'NE555P', 'Texas Instruments', 'Timer');";
                command.ExecuteNonQuery();
            }
            return path;
        }

        private static OdbcPartSource MakePartSource(string databasePath)
        {
            var settings = new SettingsText
            {
                Text = "{\"DataBase\":{\"Name\":\"Lib\",\"DataProviderName\":\"Mono.Data.Sqlite\",\"ConnectionString\":\"Data Source=" + databasePath + "\"," +
                       "\"Tables\":[{\"TableName\":\"Parts\",\"Enabled\":true,\"KeyField\":1,\"FieldMaps\":[" +
                       "{\"FieldName\":\"ID\",\"ParameterName\":\"InternalID\",\"IsSearchable\":true}," +
                       "{\"FieldName\":\"MPN\",\"ParameterName\":\"Manufacturer Part Num\",\"IsSearchable\":true}," +
                       "{\"FieldName\":\"MFR\",\"ParameterName\":\"Manufacturer Name\",\"IsSearchable\":true}," +
                       "{\"FieldName\":\"DESCR\",\"ParameterName\":\"Description\",\"IsSearchable\":true}]}]}}"
            };
            return new OdbcPartSource(new OdbcPreferenceManager(settings), "guid-1", "Lib");
        }

        [Fact]
        public void SearchByKeyWord_FindsMatchingRowsOfTheConfiguredTable()
        {
            var partSource = MakePartSource(MakeDatabase());

            var result = partSource.SearchByKeyWord(new PartSearchRequest { SearchValue = "regulator", PageSize = 10, Options = new List<string>() }).Single();

            Assert.True(result.IsSuccess, result.ErrorMessage);
            Assert.Equal(1, result.TotalNumber);
            var part = result.PartItems.Single();
            Assert.Equal("LM317T", part.Mpn);
            Assert.Equal("1", part.PartId);
        }

        [Fact]
        public void GetPartItemsByIdentifiers_ReadsPartByInternalId()
        {
            var partSource = MakePartSource(MakeDatabase());

            var result = partSource.GetPartItemsByIdentifiers(new[] { new PartChoiceIdentifier { PartId = "2" } }, new List<string>()).Single();

            Assert.True(result.IsSuccess);
            Assert.Equal("NE555P", result.Result.Mpn);
            Assert.Equal((int)PartSource.Interface.PartChoice.PartChoiceTypeE.ID, partSource.GetTypeOfPartChoice());
        }
    }
}
