using MELMELIA.NetClasses;

namespace MELMELIA.ConnectionTest
{
    /// <summary>
    /// The names ConnTestBase uses for the external-hardware board types. Constants rather than
    /// BoardType aliases, so Enum.GetValues(typeof(BoardType)) keeps one entry per board type
    /// (the coverage analysis builds a dictionary from it).
    /// </summary>
    internal static class ExternalHardwareType
    {
        public const BoardType ExtendableXJLowVoltage = BoardType.XJLink2_Pins;
        public const BoardType LaptopSpeaSuperFast = BoardType.Spea_FlyingProbe;
        public const BoardType LaptopSpeaSuperFast2 = BoardType.Spea_BedOfNails;
        public const BoardType ApiXJLink = BoardType.XJLink2;
        public const BoardType Takaya = BoardType.Takaya_FlyingProbe;
        public const BoardType Lunatron = BoardType.Tester;
        public const BoardType LunatronFPGA = BoardType.CicTester;
    }
}
