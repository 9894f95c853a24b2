using System;
using System.Runtime.InteropServices;

// Host types of RT_PerformanceAnalytics that the parts refer to; members are those the code calls.
namespace RT_PerformanceAnalytics
{
    public enum TPlacementSource
    {
        Colaboration = 0,
        DatabaseLibrary = 1,
        IntegratedLibrary = 2,
        PLACEMENTSOURCE_ONLINE_VAULT = 3,
        PLACEMENTSOURCE_UNKNOWN = 4,
        SchematicLibrary = 5,
        Unknown = 6,
        VAULT_DRAG_DROP = 7,
        eTPlacementSource_DX = 8,
    }

    /// <summary>How a part was placed; 0 is a placement by command, 1 one by drag and drop.</summary>
    public enum TPlacementMode
    {
        DragDrop = 1,
    }
}
