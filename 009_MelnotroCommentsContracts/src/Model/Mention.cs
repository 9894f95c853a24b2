using Sdk = Melnotro.Sdk.DxpAppServer;
using System;

namespace Melnotro.Comments.Contracts.Model
{
    /// <summary>
    /// Main Mention class contains main infomation related to the triggered mention.
    /// This class would be passed to Mention Panel.
    /// </summary>
    public class Mention
    {
        /// <summary>
        /// GUID of foud mention
        /// </summary>
        public string MentionGuid { get; set; }
        /// <summary>
        /// Original String in the triggered Mention
        /// For user, this member will be string user in comment.
        /// For group, this member will be string group in comment.
        /// For Project/Board Design, this memeber will be string in comment.
        /// </summary>
        public string OriginalString { get; set; }
        /// <summary>
        /// MentionType will be one of: User, Group, Project, BoardDesign
        /// </summary>
        public Sdk::Common.AclTrusteeType MentionType { get; set; }

        /// <summary>
        /// Use for future extension options
        /// </summary>
        public string OperationType { get; set; }
    }


    /// <summary>
    /// Mention candidate for a group; name and id are fixed at construction.
    /// </summary>
    public class GroupMentionInfo:MentionMemberInfo
    {
        public GroupMentionInfo(string id, string groupName, Sdk::Common.AclTrusteeType memberType, bool isTennantMember)
        {
            ID = id;
            MemberName = groupName;
            IsTennantMember = isTennantMember;
            MemberType = memberType;
        }
        public override string MemberName { get; }
        public override string ID { get; }
    }

    /// <summary>
    /// Mention candidate for a user, built from a profile; its member type is always User.
    /// </summary>
    public class UserMentionInfo:MentionMemberInfo
    {
        public UserMentionInfo(UserProfileInfo userProfileInfo, bool isTennantMember)
        {
            UserInfo = userProfileInfo;
            IsTennantMember = isTennantMember;
            MemberType =  Sdk::Common.AclTrusteeType.User;
        }
        public UserProfileInfo UserInfo { get; }
        /// <summary>
        /// Null when no profile was given.
        /// </summary>
        public override string MemberName => UserInfo?.UserName;
        /// <summary>
        /// Prefers the global user id and falls back to the user id when the global id is null or
        /// empty; empty string when there is no profile.
        /// </summary>
        public override string ID
        {
            get
            {
                if (UserInfo == null)
                {
                    return string.Empty;
                }
                return string.IsNullOrEmpty(UserInfo.GlobalUserID) ? UserInfo.UserID : UserInfo.GlobalUserID;
            }
        }
    }

    /// <summary>
    /// This abstract class is used to store necessary information after finding
    /// it in ICommentUser interface. It would be converted to MentionMemeberInfo and
    /// passed into Mention panel.
    /// </summary>
    public abstract class MentionMemberInfo
    {
        /// <summary>
        /// The name of Users or Groups.
        /// </summary>
        public abstract string MemberName { get; }
        /// <summary>
        /// The unique ID in the server
        /// </summary>
        public abstract string ID { get; }
        /// <summary>
        /// Check whether the found user is in the same tennat with triggered user
        /// </summary>
        public bool IsTennantMember { get; set; }
        /// <summary>
        /// User or group
        /// </summary>
        public Sdk::Common.AclTrusteeType MemberType { get; set; }
    }



    /// <summary>
    /// Immutable description of someone a project is shared with; all values are set once in the
    /// constructor.
    /// </summary>
    public class ShareMember
    {
        // provide parameterized ctor so we are guaranteed to have a valid object
        public ShareMember(Sdk::Common.AclTrusteeType aclTrustee, bool isExternal, string trusteeGuid, string trusteeName)
        {
            AclTrustee = aclTrustee;
            IsExternal = isExternal;
            TrusteeGuid = trusteeGuid;
            TrusteeName = trusteeName;
        }

        public Sdk::Common.AclTrusteeType AclTrustee { get; }

        public bool IsExternal { get; }

        public string TrusteeGuid { get; }

        public string TrusteeName { get; }
    }
}
