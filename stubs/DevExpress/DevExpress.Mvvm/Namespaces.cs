// Stand-in for DevExpress.Mvvm: the DevExpress.Mvvm.POCO namespace, which the code imports without using a type from it.
namespace DevExpress.Mvvm.POCO { internal class NsPlaceholder { } }
