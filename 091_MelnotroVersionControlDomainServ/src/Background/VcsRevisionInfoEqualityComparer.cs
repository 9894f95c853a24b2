/*
 * Compares revision records by value rather than by reference. Equals first handles the same
 * instance, nulls and differing runtime types, then matches six fields: revision, user name,
 * comment, date, checked-out flag and life-cycle phase. GetHashCode mixes the same six fields, so
 * two records that are equal always get the same hash and can be deduplicated in sets or
 * dictionaries.
 */
using System.Collections.Generic;
using RT_VcsInterfaces;

namespace Melnotro.VersionControl.DomainServices.Background
{
    internal sealed class VcsRevisionInfoEqualityComparer : IEqualityComparer<IVcsRevisionInfo>
    {
        public bool Equals(IVcsRevisionInfo x, IVcsRevisionInfo y)
        {
            if(ReferenceEquals(x, y))
            {
                return true;
            }
            if(ReferenceEquals(x, null))
            {
                return false;
            }
            if(ReferenceEquals(y, null))
            {
                return false;
            }
            // Records of different concrete types never match, even when every field holds the
            // same value.
            if(x.GetType() != y.GetType())
            {
                return false;
            }
            // Static string.Equals compares ordinally and treats two null strings as equal; the
            // hash gives null strings 0 to stay consistent with that.
            return string.Equals(x.GetRevision(), y.GetRevision()) &&
                   string.Equals(x.GetUserName(), y.GetUserName()) &&
                   string.Equals(x.GetComment(), y.GetComment()) &&
                   x.GetDateTime().Equals(y.GetDateTime()) &&
                   x.GetCheckedOut().Equals(y.GetCheckedOut()) &&
                   string.Equals(x.GetLifeCyclePhase(), y.GetLifeCyclePhase());
        }

        public int GetHashCode(IVcsRevisionInfo obj)
        {
            // Multiplying by 397 overflows quickly, so unchecked lets the value wrap rather than
            // throw in a checked build.
            unchecked
            {
                int hashCode = (obj.GetRevision() != null ? obj.GetRevision().GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (obj.GetUserName() != null ? obj.GetUserName().GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (obj.GetComment() != null ? obj.GetComment().GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ obj.GetDateTime().GetHashCode();
                hashCode = (hashCode * 397) ^ obj.GetCheckedOut().GetHashCode();
                hashCode = (hashCode * 397) ^ (obj.GetLifeCyclePhase() != null ? obj.GetLifeCyclePhase().GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
