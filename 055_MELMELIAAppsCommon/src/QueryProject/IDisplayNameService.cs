/*
 * Gives a display name for any IDescriptor, and says whether that name should include the board
 * name.
 */
using MELMELIA.Common;

namespace MELMELIA.AppsCommon.QueryProject
{
    public interface IDisplayNameService
    {
        string DisplayName(IDescriptor descriptor);
        bool ShouldIncludeBoardName(IDescriptor descriptor);
    }
}
