/*
 * A named group of exactly two records, one positive and one negative, both fixed at construction.
 */
namespace FPGA.PinMapper.PinInfoDataStorage.Groups.DifferentialPairs
{
    public class DifferentialPair : BaseGroup
    {
        public DifferentialPair(string name, PinTableRecord positive, PinTableRecord negative)
            : base(name)
        {
            Positive = positive;
            Negative = negative;
        }

        public PinTableRecord Positive { get; }
        public PinTableRecord Negative { get; }
    }
}
