using System.IO;
using System.Linq;
using MELMELIA.PinMap;
using MELMELIA.PinMap.Parser;
using Xunit;

namespace MelHw.Tests
{
    public class PinMapTests
    {
        private const string XJLink2Map =
@"MAPPING_XJLINK2
  TDI := 3 TERM_100R MED TMS TCK;
  TDO := 13 I_USE_BANK;
  TCK := 9 TERM_100R MED;
  TMS := 7 TERM_100R MED;
  LOW := 10 TERM_100R MED, 20 TERM_100R MED;
  RESET := 15 TERM_100R MED I_USE_BANK;
  SWD_IO := 5;
  V_OUT_BANK1_LOGIC := 2.5;
  V_OUT_BANK2_LOGIC := 3.3;
  V_IN_BANK1_THRESHOLD := 1.2;
  V_IN_BANK2_LOGIC := 3.3;
  POWER_BANK1 := OFF;
  POWER_BANK2 := OFF;
END;
SEQUENCES
  SEQUENCE Trst
    SET RESET := 0, TMS := 1;
    SLEEP(10);
    SET RESET := 1;
    TMS_RESET;
  END;
  TEST_RESET := Trst;
END;
";

        [Fact]
        public void ReadsWritesAndRereadsAPinMap()
        {
            var map = new PinmapParser(XJLink2Map).Parse();
            Assert.True(map.IsValid, string.Join("; ", map.ParseErrors.Select(e => e.Message)));
            Assert.True(map.IsXJLink2);
            Assert.Equal(new uint[] { 3 }, map.FindPinUsage(PinUsage.TDI));
            Assert.Equal(2500, map.OutputVoltageBank1);
            Assert.Equal("RESET", map.PioPins.Single().Name);
            Assert.Equal(4, map.Sequences.TrstSequence.Steps.Count);

            var file = Path.Combine(Path.GetTempPath(), "melhw_" + Path.GetRandomFileName() + ".pinmap");
            try
            {
                Assert.True(new PinmapWriter(map).Write(file));
                var text = File.ReadAllText(file);
                var reread = new PinmapParser(text).Parse();
                Assert.True(reread.IsValid, text + string.Join("; ", reread.ParseErrors.Select(e => e.Message)));
                Assert.True(map.IsSameDefinition(reread), text + string.Join("\n", map.Diff(reread)));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void AnXJLink1MapConvertedToXJLink2ConvertsBackWithoutMessages()
        {
            // The XJLink2 map has pin 1 as the tag-select input.
            var converted = new PinMapping(false).ConvertToXJLink2(out _).ConvertToXJLink1(out var errors);

            Assert.NotNull(converted);
            Assert.Empty(errors);
        }
    }
}
