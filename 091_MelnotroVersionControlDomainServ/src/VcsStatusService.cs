/*
 * Reduces a set of VCS status flags to one localized status string. Rules are checked in a fixed
 * priority order, and the first rule that applies returns. Refreshing and inconsistent come first.
 * Missing files are then split by archive state and pending changes, followed by scheduled delete,
 * scheduled add and rename. Only archived files reach the final modified and lock combinations.
 */
namespace Melnotro.VersionControl.DomainServices
{
    using System.Collections.Generic;
    using System.Linq;
    using Contracts.Interfaces;
    using Properties;

    public class VcsStatusService : IVcsStatusService
    {
        public string GetStatusString(RT_VcsInterfaces.TVCSStatusSet status)
        {
            // Flag order in the array does not matter; only the presence of each flag is tested.
            RT_VcsInterfaces.TVCSStatus[] vcsStatusSet = status.GetValues();

            if (vcsStatusSet.Contains(RT_VcsInterfaces.TVCSStatus.VCS_Refreshing))
            {
                return Resource.RefreshingStatus;
            }

            if (vcsStatusSet.Contains(RT_VcsInterfaces.TVCSStatus.VCS_Inconsistent))
            {
                return Resource.InconsistentStatus;
            }

            // Missing without archived reads as deleted. Missing and archived reads as conflict
            // when a change is pending, as missing when up to date, and as out of date otherwise.
            if (vcsStatusSet.Contains(RT_VcsInterfaces.TVCSStatus.VCS_Missing))
            {
                if (!vcsStatusSet.Contains(RT_VcsInterfaces.TVCSStatus.VCS_Archived))
                {
                    return Resource.DeletedStatus;
                }

                if (vcsStatusSet.Any(s =>
                    s == RT_VcsInterfaces.TVCSStatus.VCS_ScheduleAdd ||
                    s == RT_VcsInterfaces.TVCSStatus.VCS_ScheduleDelete ||
                    s == RT_VcsInterfaces.TVCSStatus.VCS_Modified ||
                    s == RT_VcsInterfaces.TVCSStatus.VCS_Updated ||
                    s == RT_VcsInterfaces.TVCSStatus.VCS_Renamed))
                {
                    return Resource.ConflictStatus;
                }

                if (vcsStatusSet.Any(s => s == RT_VcsInterfaces.TVCSStatus.VCS_UpToDate))
                {
                    return Resource.MissingStatus;
                }

                return Resource.OutOfDateStatus;
            }

            if (vcsStatusSet.Contains(RT_VcsInterfaces.TVCSStatus.VCS_ScheduleDelete))
            {
                return Resource.ScheduledForDeletionStatus;
            }

            if (vcsStatusSet.Contains(RT_VcsInterfaces.TVCSStatus.VCS_ScheduleAdd))
            {
                return Resource.ScheduledForAdditionStatus;
            }

            if (vcsStatusSet.Contains(RT_VcsInterfaces.TVCSStatus.VCS_Renamed))
            {
                return Resource.RenamedStatus;
            }

            // Any set without VCS_Archived ends here, including an empty set, because All on an
            // empty array is true.
            if (vcsStatusSet.All(s => s != RT_VcsInterfaces.TVCSStatus.VCS_Archived))
            {
                return Resource.NotInVersionControlStatus;
            }

            // Only the modified, locked and locked-by-me flags decide the rest. VCS_Updated counts
            // only when none of these three is present.
            IEnumerable<RT_VcsInterfaces.TVCSStatus> activeStatuses = vcsStatusSet.Where(s =>
                s == RT_VcsInterfaces.TVCSStatus.VCS_Modified ||
                s == RT_VcsInterfaces.TVCSStatus.VCS_Locked ||
                s == RT_VcsInterfaces.TVCSStatus.VCS_LockedByMe);

            // Materialized once so the All checks below do not rerun the filter.
            RT_VcsInterfaces.TVCSStatus[] statusesAsArray = activeStatuses as RT_VcsInterfaces.TVCSStatus[] ?? activeStatuses.ToArray();

            if (statusesAsArray.Length == 0)
            {
                if (vcsStatusSet.Contains(RT_VcsInterfaces.TVCSStatus.VCS_Updated))
                {
                    return Resource.AheadOfServer;
                }

                return Resource.NoModificationStatus;
            }

            // Example: {Archived, Modified, LockedByMe} fails the next four checks and matches
            // Modified-or-LockedByMe, giving ModifiedStatus. Adding Locked to that set makes it
            // fall through to ModifiedAndLockedByMeStatus.
            if (statusesAsArray.All(s => s == RT_VcsInterfaces.TVCSStatus.VCS_Modified))
            {
                return Resource.ModifiedStatus;
            }

            if (statusesAsArray.All(s => s == RT_VcsInterfaces.TVCSStatus.VCS_Locked))
            {
                return Resource.LockedBySomeoneElseStatus;
            }

            if (statusesAsArray.All(s => s == RT_VcsInterfaces.TVCSStatus.VCS_Modified || s == RT_VcsInterfaces.TVCSStatus.VCS_Locked))
            {
                return Resource.ModifiedAndLockedBySomeoneElseStatus;
            }

            // A file locked only by the current user, with no change and no other lock, reports no
            // modification.
            if (statusesAsArray.All(s => s == RT_VcsInterfaces.TVCSStatus.VCS_LockedByMe))
            {
                return Resource.NoModificationStatus;
            }

            if (statusesAsArray.All(s => s == RT_VcsInterfaces.TVCSStatus.VCS_Modified || s == RT_VcsInterfaces.TVCSStatus.VCS_LockedByMe))
            {
                return Resource.ModifiedStatus;
            }

            // Reached only when both Locked and LockedByMe are present without Modified, which
            // still reads as locked by me.
            if (statusesAsArray.All(s => s == RT_VcsInterfaces.TVCSStatus.VCS_Locked || s == RT_VcsInterfaces.TVCSStatus.VCS_LockedByMe))
            {
                return Resource.LockedByMeStatus;
            }

            return Resource.ModifiedAndLockedByMeStatus;
        }
    }
}
