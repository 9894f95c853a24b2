/*
 * Abstract mapping step: Run adds pin-to-record pairs into the given map and returns the number it
 * added.
 */
using FPGA.PinMapper.PinInfoDataStorage;
using FPGA.PinMapper.ViewModel;
using System.Collections.Generic;

namespace FPGA.PinMapper.PinMappers
{
    abstract class PinMapperBase
    {
        internal abstract int Run(IEnumerable<PinRecordViewModel> pins, PinTable externalData, PinMap map);
    }
}
