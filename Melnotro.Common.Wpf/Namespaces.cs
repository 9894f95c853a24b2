// Namespaces the callers import without using a type from them.
namespace Melnotro.Common.Wpf.Models { internal class NsPlaceholder { } }
