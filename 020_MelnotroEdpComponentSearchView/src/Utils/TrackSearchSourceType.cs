namespace Melnotro.Edp.ComponentSearch.View.Utils
{
    /// <summary>
    /// Separate search source type for acqusition tracking 
    /// </summary>
    public enum TrackSearchSourceType
    {
        /// <summary>
        /// Each library file kind is tracked as its own source type.
        /// </summary>
        IntLib,
        SchLib,
        PcbLib,
        DBLib
    }
}
