/*
 * Describes one workspace connection by its name, id, connection type and hosting URL, all
 * read-only.
 */
using Melnotro.Comments.Contracts.Model;
using System;

namespace Melnotro.Comments.Contracts
{
    public interface IWorkspaceConnectionInfo
    {
        string Name { get; }

        string Id { get; }

        WorkspaceConnectionType Type { get; }

        string HostingUrl { get; }

    }
}
