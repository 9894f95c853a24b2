using System;
using System.IO;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;
using MELMELIA.NetList;
using Xunit;

namespace MelFormats.Tests
{
    public sealed class TempFolder : IDisposable
    {
        public string Path { get; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "melformats-" + Guid.NewGuid().ToString("N"));

        public TempFolder() => Directory.CreateDirectory(Path);

        public string Write(string name, string text)
        {
            string file = System.IO.Path.Combine(Path, name);
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file));
            File.WriteAllText(file, text.Replace("\r\n", "\n"));
            return file;
        }

        public void Dispose() => Directory.Delete(Path, true);
    }

    public class NetListTests
    {
        private static NCBoard Import(TempFolder folder, NetListFormat format, string name)
        {
            var board = new NCCircuit().AddNewBoard("board");
            using (var parser = format.CreateParser())
            {
                parser.Parse(new BaseIoContext(folder.Path), name, board);
            }
            return board;
        }

        private static string PinsOf(NCBoard board, string net) =>
            string.Join(" ", board.GetNet(net).DirectlyConnectedPins.Select(p => p.Component.Reference + "." + p.PinNum).OrderBy(s => s));

        [Fact]
        public void ImportsTheSameCircuitFromSeveralFormats()
        {
            using (var folder = new TempFolder())
            {
                folder.Write("board.pcad",
@"{COMPONENT board.SCH
{SUBCOMP
{I RES.PRT R1
{CN
1 VCC
2 GND
}
}
{I IC.PRT U1
{CN
7 GND
14 VCC
3 ?
}
}
}
}
");
                folder.Write("board.nets",
@"NET VCC R1-1 U1-14
NET GND R1-2 U1-7
");
                folder.Write("board.net",
@"(export (version D)
  (components
    (comp (ref R1) (value 10k) (libsource (lib Device) (part R)))
    (comp (ref U1) (value 74HC00) (libsource (lib Logic) (part 74HC00))))
  (nets
    (net (code 1) (name VCC) (node (ref R1) (pin 1)) (node (ref U1) (pin 14)))
    (net (code 2) (name GND) (node (ref R1) (pin 2)) (node (ref U1) (pin 7)))))
");

                foreach (var (format, file) in new[] { (NetListFormat.Pcad, "board.pcad"), (NetListFormat.MentorNets, "board.nets"), (NetListFormat.KiCad, "board.net") })
                {
                    var board = Import(folder, format, file);

                    Assert.Equal(new[] { "R1", "U1" }, board.Components.Select(c => c.Reference).OrderBy(r => r));
                    Assert.Equal("R1.1 U1.14", PinsOf(board, "VCC"));
                    Assert.Equal("R1.2 U1.7", PinsOf(board, "GND"));
                }
            }
        }

        [Fact]
        public void SfxT1ReadsANetSectionThatFollowsAnotherDirectly()
        {
            using (var folder = new TempFolder())
            {
                folder.Write("board.t1",
@"*NET
'VCC' R1/1 U1/14
*NET
'GND' R1/2 U1/7
");

                var board = Import(folder, NetListFormat.SfxT1, "board.t1");

                Assert.Equal("R1.1 U1.14", PinsOf(board, "VCC"));
                Assert.NotNull(board.GetNet("GND"));
                Assert.Equal("R1.2 U1.7", PinsOf(board, "GND"));
            }
        }

        [Fact]
        public void CadStarKeepsComponentsWhoseNamesHoldADash()
        {
            using (var folder = new TempFolder())
            {
                folder.Write("board.cad",
@"Net 1 : VCC
R-1 1 R-2 1
Net 2 : GND
R-1 2 R-2 2
");

                var board = Import(folder, NetListFormat.CadStar, "board.cad");

                Assert.Equal(new[] { "R-1", "R-2" }, board.Components.Select(c => c.Reference).OrderBy(r => r));
                Assert.Equal("R-1.1 R-2.1", PinsOf(board, "VCC"));
            }
        }

        [Fact]
        public void LordaliaCcfReadsAnEntryWhoseValuesStartOnTheNextLine()
        {
            using (var folder = new TempFolder())
            {
                folder.Write("board.ccf",
@"NET {
VCC:
R1(1), U1(14);
GND: R1(2),
U1(7);
}
");

                var board = Import(folder, NetListFormat.LordaliaCcf, "board.ccf");

                Assert.Equal("R1.1 U1.14", PinsOf(board, "VCC"));
                Assert.Equal("R1.2 U1.7", PinsOf(board, "GND"));
            }
        }

        [Fact]
        public void XmlNetListReadsPastAnEmptyNotConnectedPinsElement()
        {
            using (var folder = new TempFolder())
            {
                folder.Write("board.xml",
@"<?xml version=""1.0"" encoding=""utf-8""?>
<NetList>
  <Component Reference=""R1"">
    <NotConnectedPins />
  </Component>
  <Component Reference=""U1"">
    <Value>74HC00</Value>
  </Component>
  <Net Name=""VCC"">
    <Pin Component=""R1"" Number=""1"" />
    <Pin Component=""U1"" Number=""14"" />
  </Net>
</NetList>
");

                var board = Import(folder, NetListFormat.XmlNetList, "board.xml");

                Assert.Equal(new[] { "R1", "U1" }, board.Components.Select(c => c.Reference).OrderBy(r => r));
                Assert.NotNull(board.GetNet("VCC"));
                Assert.Equal("R1.1 U1.14", PinsOf(board, "VCC"));
            }
        }

        [Fact]
        public void KiCadIgnoresAFieldWithoutAValue()
        {
            using (var folder = new TempFolder())
            {
                folder.Write("board.net",
@"(export (version D)
  (components
    (comp (ref R1) (value 10k) (fields (field (name Footprint)) (field (name MPN) RC0805)) (libsource (lib Device) (part R)))
    (comp (ref U1) (value 74HC00) (libsource (lib Logic) (part 74HC00))))
  (nets
    (net (code 1) (name VCC) (node (ref R1) (pin 1)) (node (ref U1) (pin 14)))))
");

                var board = Import(folder, NetListFormat.KiCad, "board.net");

                Assert.Equal(new[] { "R1", "U1" }, board.Components.Select(c => c.Reference).OrderBy(r => r));
                Assert.Equal("R1.1 U1.14", PinsOf(board, "VCC"));
            }
        }

        [Fact]
        public void MalformedFileGivesTheImportersOwnError()
        {
            using (var folder = new TempFolder())
            {
                folder.Write("bad.pcad", "{SUBCOMP\n{I RES.PRT R1\n}\n");

                var e = Assert.ThrowsAny<ParseException>(() => Import(folder, NetListFormat.Pcad, "bad.pcad"));

                Assert.IsType<NetListImportException>(e);
                Assert.Equal("Missing COMPONENT header", e.Message);
                Assert.Equal(1u, e.Location.LineNumber);
            }
        }
    }
}
