/*
 * Defines shared enums for history kinds, purge modes, DPI scaling and image locations, plus a
 * delegate for loading providers. Many members are aliases that share a value with an earlier
 * member, so a switch on the value cannot tell them apart.
 */
using System;
using RT_VcsInterfaces;

namespace Melnotro.VersionControl.Contracts.Models
{
    public enum HistoryType
    {
        OpenDocument,
        HistoryFile,
        SavedFile,
        Revision,
        // Names the history services use.
        LocalHistory,
        Autobackup,
        VCSCommit = Revision,
        VcsRevision = Revision
    }

    /// <summary>
    /// Returns a success bool and hands back the provider and a handle through out parameters.
    /// </summary>
    public delegate bool ProvderLoader(string filename, out RT_VcsInterfaces.IVcsProvider provider, out IntPtr handle);

    /// <summary>
    /// DeleteSinceDate and BeforeDate both equal ByDate, and DeleteDaysOld equals ByDays.
    /// </summary>
    public enum PurgeType
    { All, ByDays, ByDate,
      // Names the local history service and the purge dialog use.
      DeleteDaysOld = ByDays, DeleteSinceDate = ByDate, BeforeDate = ByDate }

    public enum DpiScaling
    {
        DpiNormal = 0,
        DpiScale2 = 1,
        Default = DpiNormal,
        Large = DpiScale2,
    }

    public enum ImageLocations
    {
        IlRoot,
        IlButtons,
        IlDocImages,
        IlPlugins,
        IlHelp,
        // Names the icon service uses.
        MelnotroSystem = IlRoot,
        TheButtons = IlButtons,
        DocumentImages = IlDocImages,
        PlugIn = IlPlugins,
        MelnotroHelp = IlHelp
    }
}
