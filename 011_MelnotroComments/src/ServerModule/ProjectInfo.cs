/*
 * Identifies a project by its managed GUID and also carries the server GUID and the shared-with-me
 * flag. ProjectSettings uses those two extra values to choose how service URLs and sessions are
 * obtained.
 */
using Melnotro.Comments.Contracts;
using Melnotro.Comments.Helpers;

namespace Melnotro.Comments.ServerModule
{
    public class ProjectInfo : IProjectInfo
    {
        public ProjectInfo(string managedProjectGuid, string serverGuid, bool isSharedWithMe)
        {
            ManagedProjectGUID = managedProjectGuid;
            ServerGUID = serverGuid;
            IsSharedWithMe = isSharedWithMe;
        }

        public string ManagedProjectGUID { get; }

        public string ServerGUID { get; }

        public bool IsSharedWithMe { get; }

        public override bool Equals(object obj)
        {
            if (obj == this)
                return true;

            if (obj == null || !GetType().Equals(obj.GetType()))
                return false;

            var valueData = (ProjectInfo)obj;
            // Only ManagedProjectGUID is compared, with SameText. ServerGUID and IsSharedWithMe
            // are ignored, and an empty or null GUID is equal only to the same reference.
            return !string.IsNullOrEmpty(valueData.ManagedProjectGUID) && valueData.ManagedProjectGUID.SameText(ManagedProjectGUID);
        }

        public override int GetHashCode() => Helper.GetHashCode(ManagedProjectGUID);
    }
}
