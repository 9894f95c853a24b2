/*
 * One record's differential-pair membership: the pair, which is fixed, plus the sign characters
 * and suffix as strings. It is the type of both the net-pair info and the pin-pair info on a
 * record.
 */
namespace FPGA.PinMapper.PinInfoDataStorage.Groups.DifferentialPairs
{
    public class PinDiffPairInfo
    {
        public PinDiffPairInfo(DifferentialPair diffPair, string signChars, string suffix)
        {
            DiffPair = diffPair;
            SignChars = signChars;
            Suffix = suffix;
        }

        public DifferentialPair DiffPair { get; }
        public string SignChars { get; set; }
        public string Suffix { get; set; }
    }
}
