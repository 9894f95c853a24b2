// Stand-in for DevExpress.Xpf.Grid: the DevExpress.Xpf.Grid.TreeList.UI namespace, which the code imports without using a type from it.
namespace DevExpress.Xpf.Grid.TreeList.UI { internal class NsPlaceholder { } }
