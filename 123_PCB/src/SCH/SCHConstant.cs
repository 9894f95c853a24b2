using Rt_Schematic;

namespace SCH
{
    /// <summary>
    /// Robot message addresses of the schematic server (Rt_Schematic.Consts holds them as pointers):
    /// no destination object broadcasts the message, no data object sends none.
    /// </summary>
    public static class SCHConstant
    {
        public static readonly ISch_BasicContainer BroadCast = null;

        public static readonly ISch_BasicContainer NoEventData = null;
    }
}
