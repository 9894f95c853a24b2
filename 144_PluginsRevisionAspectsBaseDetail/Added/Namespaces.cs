// The aspects import these namespaces of the explorer and its SDK; none of their types is used by the files built here.
namespace Melnotro.SDK.Interfaces
{
    internal static class NamespaceDoc
    {
    }
}

namespace VaultExplorer.Common.Wpf.Extensions
{
    internal static class NamespaceDoc
    {
    }
}

namespace VaultExplorer.Common.RevisionAspects.Helpers
{
    internal static class NamespaceDoc
    {
    }
}
