/*
 * Default sync direction for a pin record; None, the first member, is 0 and means no direction.
 */
using FPGA.PinMapper.PinInfoDataStorage;
using Rt_PinInfo.Interfaces;

namespace FPGA.PinMapper.ViewModel.SyncStatusSetters
{
    public enum DefaultSyncDirection
    {
        None,
        ToLeft,
        ToRight,
    }
}
