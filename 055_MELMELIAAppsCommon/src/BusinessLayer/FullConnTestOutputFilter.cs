namespace MELMELIA.AppsCommon.BusinessLayer
{
    /// <summary>
    /// A filter of the full connection-test output view; only enabled filters are applied, and
    /// one that no longer fits the data is marked not valid.
    /// </summary>
    public abstract class FullConnTestOutputFilter
    {
        /// <summary>What a pin must do in a test for the filter to match.</summary>
        public enum WRCriteria
        {
            Driving,
            Driving1,
            Driving0,
            NotDriving,
            Reading,
            Reading1,
            Reading0,
            NotReading
        }

        public bool Enabled { get; set; } = true;
        public bool IsValid { get; set; } = true;
    }
}
