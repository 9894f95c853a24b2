/*
 * Builds the name and e-mail used as the user identity. Both come from the server manager's user
 * info, with the Windows user name and domain as fallbacks.
 */
using Melnotro.Vcs.Git.Contracts.Interfaces.Services;
using Melnotro.Vcs.Git.Contracts.Models;
using DXP;
using System;
using JetBrains.Annotations;

namespace Melnotro.Vcs.Git.Services
{
    public class UserIdentityService
    {
        [NotNull]
        private readonly Lazy<IEDMS_DXPServerManager> dxpServerManager;

        public UserIdentityService()
        {
            // The server manager is fetched on first use. If it is null, the exception is thrown
            // then, and Lazy rethrows it on every later access.
            dxpServerManager = new Lazy<IEDMS_DXPServerManager>(() => Utils.GetDXPServerManager() 
                ?? throw new Exception("Cannot get DXPServerManager"));
        }

        public UserIdentity GetMelnotroIdentity()
        {
            var userInfo = dxpServerManager.Value.GetUserInfo();

            var userName = userInfo?.GetUserName() ?? Environment.UserName;
            var domain = userInfo?.GetDomain() ?? Environment.UserDomainName;

            // User "jdoe" in domain "CORP" gives the e-mail "jdoe@CORP".
            return new UserIdentity
            {
                Name = userName,
                Email = userName + "@"  + domain
            };
        }

        public UserIdentity GetMelnotroIdentity(TRepositoryType repositoryType)
        {
            // TFS repositories get no identity.
            if (repositoryType == TRepositoryType.TFS)
                return null;

            return GetMelnotroIdentity();
        }
    }
}
