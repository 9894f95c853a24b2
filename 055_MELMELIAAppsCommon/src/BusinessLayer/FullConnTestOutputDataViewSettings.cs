using System.Collections.Generic;

namespace MELMELIA.AppsCommon.BusinessLayer
{
    /// <summary>
    /// How the full connection-test output of one test mode is shown: its frozen, hidden and
    /// filtered columns, its filters, and the heights the user gave the net and pin rows (0 when
    /// none was given).
    /// </summary>
    public class FullConnTestOutputDataViewSettings
    {
        public List<FullConnTestOutputColumn> FrozenPins { get; } = new List<FullConnTestOutputColumn>();
        public List<FullConnTestOutputColumn> HiddenPins { get; } = new List<FullConnTestOutputColumn>();
        public List<FullConnTestOutputColumn> FilteredColumns { get; } = new List<FullConnTestOutputColumn>();
        public List<FullConnTestOutputFilter> Filters { get; } = new List<FullConnTestOutputFilter>();
        public bool HideTestsWithoutErrors { get; set; }
        public int NetRowHeight { get; set; }
        public int PinRowHeight { get; set; }
    }
}
