using System;
using System.Runtime.InteropServices;

// Host types of SCH_Copper that the parts refer to; members are those the code calls.
namespace SCH_Copper
{
    public enum TNetTopology
    {
        eNetTopology_SingleNetTrace,
        eNetTopology_Horizontal,
        eNetTopology_Vertical,
        eNetTopology_DaisySimple,
        eNetTopology_DaisyMidDriven,
        eNetTopology_DaisyBalanced,
        eNetTopology_StarBurst,
    }

    public enum TRoutePriority
    {
        eRoutePriority_Highest,
        eRoutePriority_High,
        eRoutePriority_Medium,
        eRoutePriority_Low,
        eRoutePriority_Lowest,
    }
}
