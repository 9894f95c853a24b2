/*
 * One record's bus membership: the owning bus, which is fixed, plus the record's index and suffix
 * within it as strings.
 */
namespace FPGA.PinMapper.PinInfoDataStorage.Groups.Buses
{
    public class PinBusInfo
    {
        public PinBusInfo(Bus bus, string inBusIndex, string suffix)
        {
            Bus = bus;
            InBusIndex = inBusIndex;
            Suffix = suffix;
        }

        public Bus Bus { get; }
        public string InBusIndex { get; set; }
        public string Suffix { get; set; }
    }
}
