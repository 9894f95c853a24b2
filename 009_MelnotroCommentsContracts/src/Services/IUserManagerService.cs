/*
 * Looks up users and groups by id, searches tenant users, groups and global ids users for
 * mentions, and reads project shares. Most calls are scoped by an IProjectInfo.
 */
namespace Melnotro.Comments.Contracts.Services
{
    using Melnotro.Comments.Contracts.Model;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface IUserManagerService
    {
        Task<IEnumerable<UserProfileInfo>> GetUsersInfoByID(string[] userGuids, IProjectInfo projectInfo);

        Task<IEnumerable<MentionMemberInfo>> GetGroupsInfoByID(string[] groupIDs, IProjectInfo projectInfo);

        Task<IEnumerable<MentionMemberInfo>> SearchTennantUsersAsync(string searchText, IProjectInfo projectInfo);

        /// <summary>
        /// searchActiveOnly is a separate flag, and only group search takes it.
        /// </summary>
        Task<IEnumerable<MentionMemberInfo>> SearchGroupsAsync(string searchText, bool searchActiveOnly, IProjectInfo projectInfo);

        Task<IEnumerable<MentionMemberInfo>> SearchGlobalIdsUsersAsync(string searchText);

        /// <summary>
        /// The only synchronous lookup here; it takes no project, only a maxRecords count.
        /// </summary>
        IEnumerable<MentionMemberInfo> GetCachedMentionUsers(int maxRecords);

        Task<IEnumerable<ShareMember>> GetProjectShares(IProjectInfo projectInfo);
    }
}
