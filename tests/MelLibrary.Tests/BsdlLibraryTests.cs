using System;
using System.Data;
using System.IO;
using System.Linq;
using MELMELIA.BsdlLibrary;
using Xunit;

namespace MelLibrary.Tests
{
    public class BsdlLibraryTests
    {
        [Fact]
        public void AddsADeviceToTheBsdlLibraryAndFindsItAgain()
        {
            string dir = Path.Combine(Path.GetTempPath(), "melbsdllib-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string libraryPath = Path.Combine(dir, "Library.bsdllib");
                string bsdlPath = Path.Combine(dir, "cpld144.bsd");
                File.WriteAllText(bsdlPath, "entity CPLD144 is end CPLD144;\n");

                // A new library, and one device row in the Device table's column order (the BSDL
                // description parser cannot run in this build, so the device comes in as data).
                var device = new DataTable("Device");
                foreach (string column in new[] { "DeviceID", "CategoryID", "DeviceType", "IDCode", "Manufacturer", "Mask", "NoPins", "Path", "RelativePath", "RevisionNumber" })
                    device.Columns.Add(column);
                device.Rows.Add(1L, 2L, "CPLD144", 0x3123409Fu, "", 0x0FFFFFFFu, 144, bsdlPath, "cpld144.bsd", 3u);
                var data = new DataSet();
                data.Tables.Add(device);
                using (var creator = new BsdlLibraryCreator(libraryPath))
                {
                    creator.CreateNew();
                    creator.InsertData(data);
                }

                using (IBsdlLibrary library = BsdlLibraryFactory.Create(libraryPath, new BsdlLibraryConnection()))
                {
                    BsdlFile found = library.FindFile(bsdlPath);
                    Assert.Equal("CPLD144", found.DeviceType);
                    Assert.Equal(144, found.NoOfPins);
                    Assert.Equal(0x4Fu, found.Manufacturer);

                    // The mask leaves the revision out: another revision of the part matches, another part does not.
                    Assert.Equal("CPLD144", library.MatchIdCode(0x5123409F).Single().DeviceType);
                    Assert.Empty(library.MatchIdCode(0x3123509F));
                    Assert.Null(library.FindFile(Path.Combine(dir, "other.bsd")));
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ANewBsdlLibraryKnowsTheMakerOfAnIdCode()
        {
            string dir = Path.Combine(Path.GetTempPath(), "melbsdllib-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string libraryPath = Path.Combine(dir, "Library.bsdllib");
                using (var creator = new BsdlLibraryCreator(libraryPath))
                {
                    creator.CreateNew();
                }

                using (IBsdlLibrary library = BsdlLibraryFactory.Create(libraryPath, new BsdlLibraryConnection()))
                {
                    // The maker's JEDEC id sits in bits 1 to 11 of the ID code: 0x093 is Xilinx, 0x477 (bank 5) ARM.
                    Assert.Equal("Xilinx", library.GetManufacturer(0x03631093));
                    Assert.Equal("ARM", library.GetManufacturer(0x4BA00477));
                    Assert.Null(library.GetManufacturer(0x00000FFF));
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
