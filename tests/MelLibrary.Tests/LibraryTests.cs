using System;
using System.IO;
using System.Linq;
using System.Text;
using MELMELIA.Library;
using MELMELIA.Library.DataAccess;
using Xunit;

namespace MelLibrary.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void StoresAScriptAndFindsItAgain()
        {
            string path = Path.Combine(Path.GetTempPath(), "mellib-" + Guid.NewGuid().ToString("N") + ".xjlib");
            try
            {
                var factory = new XJEaseLibraryFactory();
                var libraryId = Guid.NewGuid();
                factory.CreateNewLibrary(path, libraryId, "Test library");

                byte[] script = Encoding.ASCII.GetBytes("TEST_EEPROM() ! check the part\nEND;\n");
                using (var editor = factory.Edit(path))
                using (var transaction = editor.BeginTransaction())
                {
                    long id = editor.AddFile(new MandatoryLibraryFile("eeprom24.xje", "24C02", "Serial EEPROM test", new Version(1, 2), FileType.Module, script, "c0ffee"));
                    editor.AddPartNumber(new PartNumber(id, "24C02"));
                    editor.BuildNumber = 7;
                    transaction.Commit();
                }

                using (var library = factory.Open(path))
                {
                    Assert.Equal(libraryId, library.Id);
                    Assert.Equal(7, library.BuildNumber);

                    var file = library.GetFile("EEPROM24.XJE");
                    Assert.Equal("24C02", file.Name);
                    Assert.Equal(new Version(1, 2), file.Version);
                    Assert.Equal(script, file.Contents);

                    Assert.Equal("eeprom24.xje", library.SearchByPartNumber("24c").Single().FileName);
                    Assert.Same(NullLibraryFile.Instance, library.GetFile("missing.xje"));
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void APartNumberOfLettersAndOneDigitIsSearchedForWhole()
        {
            Assert.Equal(new[] { "AB1" }, LibrarySearchMethods.GetPartNumberSearchStrings("AB1"));
        }
    }
}
