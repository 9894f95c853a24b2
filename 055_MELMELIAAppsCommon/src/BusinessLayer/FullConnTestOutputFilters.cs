using System.Collections.Generic;

namespace MELMELIA.AppsCommon.BusinessLayer
{
    /// <summary>Shows (or hides) the nets whose pins meet the criteria in the given tests.</summary>
    public class FullConnTestOutputNetFilter : FullConnTestOutputFilter
    {
        public bool Visible { get; set; }
        public WRCriteria Driving { get; set; }
        /// <summary>When set, each test is judged on its own; otherwise a net matches when any of the tests does.</summary>
        public bool RequiresAllTestsToMatchCriteria { get; set; }
        public List<int> Tests { get; set; } = new List<int>();

        public override string ToString() => $"{(Visible ? "Show" : "Hide")} nets {Driving} in tests {string.Join(",", Tests)}";
    }

    /// <summary>Shows (or hides) the tests in which the named net meets the criteria.</summary>
    public class FullConnTestOutputTestFilter : FullConnTestOutputFilter
    {
        public bool Visible { get; set; }
        public WRCriteria Driving { get; set; }
        public string NetName { get; set; }

        public override string ToString() => $"{(Visible ? "Show" : "Hide")} tests where {NetName} is {Driving}";
    }
}
