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

namespace VaultExplorer.Common.Attributes
{
    internal static class NamespaceDoc
    {
    }
}

namespace VaultExplorer.Common.RevisionAspects.Utils
{
    internal static class NamespaceDoc
    {
    }
}

namespace VaultExplorer.Common.SDK
{
    internal static class NamespaceDoc
    {
    }
}

namespace Plugins.RevisionAspects.Presenters
{
    internal static class NamespaceDoc
    {
    }
}

namespace VaultExplorer.Common.Entities.Interfaces
{
    internal static class NamespaceDoc
    {
    }
}

namespace Plugins.RevisionAspects.BaseDetails.Wpf.ItemLifeCycle.Commands
{
    internal static class NamespaceDoc
    {
    }
}

namespace Plugins.RevisionAspects.BaseDetails.Wpf.ItemLifeCycle.Views
{
    internal static class NamespaceDoc
    {
    }
}
