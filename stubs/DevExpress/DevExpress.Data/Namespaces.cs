// Stand-in for DevExpress.Data: namespaces the code imports without using a type from them.
namespace DevExpress.Data.Async { internal class NsPlaceholder { } }
namespace DevExpress.XtraGrid { internal class NsPlaceholder { } }
