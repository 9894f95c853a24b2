/*
 * An identity key for a user that holds a global id, a TennantUserID and an email. Two keys count
 * as equal when any one of these matches, ignoring case.
 */
using System;

namespace Melnotro.Comments.Contracts.Model
{
    public struct UserIDKey
    {
        /// <summary>
        /// All three ids take the same value, so this key can match another key on whichever id
        /// that value fits.
        /// </summary>
        public UserIDKey(string singleValue) : this(singleValue, singleValue, singleValue)
        {
        }

        public UserIDKey(string globalUserID, string tennantUserID, string emailAddress) : this()
        {
            GlobalUserID = globalUserID;
            TennantUserID = tennantUserID;
            EmailAddress = emailAddress;
        }

        public string GlobalUserID { get; set; }

        public string TennantUserID { get; set; }

        public string EmailAddress { get; set; }

        public override bool Equals(object obj)
        {
            UserIDKey other;
            if (obj is UserIDKey)
            {
                other = (UserIDKey) obj;
                // Ids are tried in order: global, then TennantUserID, then email, and an empty id
                // on this key is skipped. For example, ("G1","t1","a") equals ("g1","t9","b") on
                // the global id, and ("","T1","a") equals ("x","t1","c") on the second id.
                if ((string.IsNullOrEmpty(this.GlobalUserID)) || (!string.Equals(this.GlobalUserID, other.GlobalUserID, StringComparison.OrdinalIgnoreCase)))
                {
                    if ((string.IsNullOrEmpty(this.TennantUserID)) || (!string.Equals(this.TennantUserID, other.TennantUserID, StringComparison.OrdinalIgnoreCase)))
                    {
                        return ((!string.IsNullOrEmpty(this.EmailAddress)) && (string.Equals(this.EmailAddress, other.EmailAddress, StringComparison.OrdinalIgnoreCase)));
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Keys that match on any one id, ignoring case, are equal, so no id can feed the hash: all
        /// keys hash alike and Equals decides.
        /// </summary>
        public override int GetHashCode()
        {
            return -102258539;
        }

        public override string ToString()
        {
            // Email is left out, so a key built with only an email prints as a bare "-".
            return this.GlobalUserID + "-" + this.TennantUserID;
        }
    }
}
