using System.IO;
using System.Linq;
using Melnotro.Sdk.DxpAppServer;
using Melnotro.Sdk.DxpAppServer.SecurityServiceProxy;
using Xunit;

namespace SdkServer.Tests
{
    public class ProjectsTests
    {
        [Fact]
        public void Projects_AclComesFromTheServersStateFile()
        {
            var state = Path.GetTempFileName();
            File.WriteAllText(state, "{\"Projects\":[{\"Guid\":\"P-1\",\"Name\":\"Board\",\"Acl\":[{\"TrusteeType\":0,\"TrusteeGUID\":\"U-7\"},{\"TrusteeType\":1,\"TrusteeGUID\":\"G-2\"}]}]}");
            using (var server = new WorkspaceFixture(state))
            {
                var acl = new ProjectsClientSM(server.Url + "projects") { SessionID = server.Session }.GetAclAsync("P-1").Result;

                Assert.Equal("U-7", acl.Acl.Single(a => (TACLTrusteeType)a.TrusteeType == TACLTrusteeType.acUser).TrusteeGUID);
                Assert.Empty(acl.ExternalAcl);
            }

            File.Delete(state);
        }
    }
}
