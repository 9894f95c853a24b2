// Stand-in for DevExpress.Xpf.Core: namespaces the code imports without using a type from them.
namespace DevExpress.Xpf.Utils { internal class NsPlaceholder { } }
namespace DevExpress.Xpf.Editors.Validation { internal class NsPlaceholder { } }
namespace DevExpress.Xpf.Editors.Validation.Native { internal class NsPlaceholder { } }
namespace DevExpress.Xpf.Ribbon { internal class NsPlaceholder { } }
