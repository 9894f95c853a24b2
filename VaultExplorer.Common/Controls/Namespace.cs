// The plug-ins import the explorer's controls namespace; none of its types is used by the parts built here.
namespace VaultExplorer.Common.Controls
{
    internal static class NamespaceDoc
    {
    }
}
