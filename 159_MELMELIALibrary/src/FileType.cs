using MELMELIA.Common;

namespace MELMELIA.Library
{
    /// <summary>
    /// The numeric values are stored in the File.Type column, so they must not be renumbered.
    /// </summary>
    public enum FileType
    {
        Device = 0,
        /// <summary>
        /// Display text for this member, since its name has no space.
        /// </summary>
        [EnumString("Additional Code")]
        AdditionalCode = 1,
        Pdd = 2,
        Module = 3,

        // Names other files use for the values above: a test device file, a passive device definition (PDD) file and
        // an include file that is an XJEase module.
        Test = Device,
        PDD = Pdd,
        PCD = Pdd,
        Include = Module,
    }
}
