/*
 * Abstract base whose subclasses produce a PinMapperModel through one BuildModel call.
 */
using FPGA.PinMapper.Model;

namespace FPGA.PinMapper.ModelBuilder
{
    internal abstract class PinMapperModelBuilderBase
    {
        internal PinMapperModelBuilderBase()
        {
        }

        internal abstract PinMapperModel BuildModel();
    }
}
