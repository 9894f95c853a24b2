/*
 * Status values a pin record can hold, and the bulk actions that set them.
 */
namespace FPGA.PinMapper.ViewModel
{
    /// <summary>
    /// Values are explicit: 0 is None, 1 and 2 are the directions, 3 and 4 are warnings, 5 is
    /// Ignore and 6 is Ok.
    /// </summary>
    public enum PinRecordStatus
    {
        None = 0,
        ToLeft = 1,
        ToRight = 2,

        WarningYellow = 3,
        WarningRed = 4,
        Ignore = 5,

        Ok = 6,
    }

    /// <summary>
    /// Each action comes in a form for all records and a form for the selected ones.
    /// </summary>
    public enum SetStatusAction
    {
        ToLeftAll,
        ToRightAll,
        IgnoreAll,

        ToLeftSelected,
        ToRightSelected,
        IgnoreSelected,
        
        DefaultAll,
        DefaultSelected
    }
}
