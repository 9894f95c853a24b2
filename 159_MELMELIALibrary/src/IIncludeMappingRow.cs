/*
 * Row pairing a DeviceId with an IncludeId, plus an Order.
 */
namespace MELMELIA.Library
{
    internal interface IIncludeMappingRow
    {
        long DeviceId { get; set; }
        long IncludeId { get; set; }
        short Order { get; set; }
    }
}
