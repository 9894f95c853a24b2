/*
 * Declares two delegate types that turn a layer partition or a layer constant into a string.
 */
using RT_PCB;

using DPBase = Basic;

namespace PCB
{
    public delegate string LayerPartitionToStringFunction(TLayerPartition L);

    public delegate string LayerConstantToStringFunction(TLayerConstant L);
}
