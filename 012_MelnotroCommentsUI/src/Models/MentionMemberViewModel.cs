/*
 * Describes one user or group that can be mentioned in a comment, built from a MentionMemberInfo.
 * For a user, a UserProfileViewModel is resolved from the container on first access and reused,
 * and the ID, display name, placeholder and original string are taken from it. A group uses the
 * name and ID carried in its info object. The placeholder is the form written into comment text,
 * while GetOriginalString gives the bare e-mail or name.
 */
using Melnotro.Comments.Contracts.Model;
using Melnotro.Sdk.DxpAppServer.Common;
using Autofac;

namespace Melnotro.Comments.UI.Models
{
    public class MentionMemberViewModel
    {
        private readonly MentionMemberInfo memberInfo;
        private readonly IComponentContext container;
        private UserProfileViewModel userProfile;

        public MentionMemberViewModel(MentionMemberInfo memberInfo, IComponentContext container)
        {
            this.MemberName = memberInfo.MemberName;
            this.MemberType = memberInfo.MemberType;
            this.memberInfo = memberInfo;
            this.container = container;
        }

        public string MemberName { get; set; }
        public AclTrusteeType MemberType { get; }
        public UserProfileViewModel UserProfile
        {
            get
            {
                // Only user members have a profile; groups and other types get null. The first
                // read resolves it with the user info as positional argument and caches it in
                // userProfile.
                if (memberInfo is UserMentionInfo user)
                {
                    return userProfile ??
                        (userProfile = container.Resolve<UserProfileViewModel>(new PositionalParameter(0, user.UserInfo)));
                }
                return null;
            }
        }

        public string MemberNameString
        {
            get
            {
                switch (MemberType)
                {
                    case AclTrusteeType.USER:
                        {
                            // Falls back to "User" when there is no profile or no name.
                            return this.UserProfile?.UserName ?? "User";
                        }
                    case AclTrusteeType.GROUP:
                        {
                            return this.MemberName;
                        }
                    default:
                        {
                            return "Unknown";
                        }
                }
            }
        }

        public bool IsYou { get; set; }
        public bool IsOwner { get; set; }
        public bool IsTenantMember { get; }

        /// <summary>
        /// User IDs come from the profile and group IDs from the group info; any other kind gives
        /// an empty string.
        /// </summary>
        public string GetID()
        {
            if (memberInfo is UserMentionInfo)
            {
                return UserProfile.GetUserID();
            }
            if (memberInfo is GroupMentionInfo g)
            {
                return g.ID;
            }
            return string.Empty;
        }

        public string GetMentionPlaceholderString()
        {
            switch (MemberType)
            {
                // In case of user mention, need to use userprofile loaded from server since it contains first name, last name
                // However, we need to use user email adddress since its low chance to conflict with group's name.
                case AclTrusteeType.USER:
                    return $"@{UserProfile?.EmailAddress}";
                // Group placeholders are wrapped in braces, so a group named Design gives
                // {@Design}, while a user gives @ followed by the e-mail address.
                case AclTrusteeType.GROUP:
                    return $"{{@{MemberName}}}";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns the bare e-mail or group name, without the @ or braces that
        /// GetMentionPlaceholderString adds.
        /// </summary>
        public string GetOriginalString()
        {
            switch (MemberType)
            {
                case AclTrusteeType.USER:
                    return this.UserProfile?.EmailAddress;
                case AclTrusteeType.GROUP:
                    return this.MemberName;
                default:
                    return null;
            }
        }
    }
}
