using System.Text;
using Rt_EDMS;

namespace Melnotro.Sch.DataModel.Utils
{
    /// <summary>
    /// Revision handling for symbols released to a vault.
    /// </summary>
    public static class RT_EDMSUtils
    {
        /// <summary>
        /// A revision is planned while its life cycle state is the initial state of its definition.
        /// </summary>
        public static bool ItemRevisionInPlannedState(IEDMS_Vault vault, IULB_ItemRevision revision)
        {
            if (vault == null || revision == null)
            {
                return false;
            }
            var state = vault.LifeCycleStateByGUID(revision.GetLifeCycleStateGUID());
            return state != null && state.GetIsInitialState();
        }

        /// <summary>
        /// The new revision takes the id following the given revision's id (see NextRevisionId).
        /// </summary>
        public static void SetNextRevisionId(IULB_ItemRevision newRevision, IULB_ItemRevision revision, IULB_RevisionNamingScheme namingScheme)
        {
            newRevision?.SetRevisionId(NextRevisionId(revision?.GetRevisionId()));
        }

        /// <summary>
        /// The state a new revision starts in. The states of a life cycle definition are not
        /// reachable through the vault interfaces declared here, so none is found and the new
        /// revision keeps the vault's default.
        /// </summary>
        public static IULB_LifeCycleState GetInitialLifeCycleState(IEDMS_Vault vault, string lifeCycleDefinitionGuid)
        {
            return null;
        }

        /// <summary>
        /// Increments the last level of a revision id: "1" gives "2", "A.3" gives "A.4", "C" gives
        /// "D", "Z" gives "AA" and "09" gives "10". An empty id gives "1".
        /// </summary>
        public static string NextRevisionId(string revisionId)
        {
            if (string.IsNullOrEmpty(revisionId))
            {
                return "1";
            }
            int end = revisionId.Length;
            int start = end;
            while (start > 0 && char.IsLetterOrDigit(revisionId[start - 1]))
            {
                start--;
            }
            if (start == end)
            {
                return revisionId + "1";
            }
            var level = new StringBuilder(revisionId.Substring(start, end - start));
            int i = level.Length - 1;
            while (i >= 0)
            {
                char c = level[i];
                if (c == '9') { level[i] = '0'; i--; continue; }
                if (c == 'Z') { level[i] = 'A'; i--; continue; }
                if (c == 'z') { level[i] = 'a'; i--; continue; }
                level[i] = (char)(c + 1);
                break;
            }
            if (i < 0)
            {
                char first = level[0];
                level.Insert(0, first == '0' ? '1' : first);
            }
            return revisionId.Substring(0, start) + level;
        }
    }
}
