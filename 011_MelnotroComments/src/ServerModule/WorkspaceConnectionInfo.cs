/*
 * An immutable holder for a workspace connection's name, id, connection type and hosting URL. All
 * four are set once by the constructor, and no equality is overridden, so instances compare by
 * reference.
 */
using Melnotro.Comments.Contracts;
using Melnotro.Comments.Contracts.Model;

namespace Melnotro.Comments.ServerModule
{
    public class WorkspaceConnectionInfo : IWorkspaceConnectionInfo
    {
        public WorkspaceConnectionInfo(string name, string id, WorkspaceConnectionType type, string hostingUrl)
        {
            Name = name;
            Id = id;
            Type = type;
            HostingUrl = hostingUrl;
        }

        public string Name { get; }

        public string Id { get; }

        public WorkspaceConnectionType Type { get; }

        public string HostingUrl { get; }
    }
}
