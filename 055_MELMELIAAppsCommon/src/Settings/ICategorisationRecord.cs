using MELMELIA.AppsCommon.Categorisation;

namespace MELMELIA.AppsCommon.Settings
{
    /// <summary>
    /// A stored categorisation entry (file, library or logic record), turned back into the
    /// identifier it was saved from. Written from its implementers; the original was not in the source.
    /// </summary>
    public interface ICategorisationRecord
    {
        IIdentifier ToIdentifier(RootIoContext ioContext);
    }
}
