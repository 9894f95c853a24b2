/*
 * Names preference folder file sections: previous locations, preference location, and eUnknown.
 */
namespace Melnotro.Sch.Core.Utils
{
    public enum PrefFolderFileSection
    {
        ePreviousLocations,
        ePreferenceLocation,
        eUnknown
    }
}
