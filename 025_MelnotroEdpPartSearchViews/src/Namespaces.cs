// Namespaces this part's files import although nothing of theirs is used.
namespace Melnotro.Edp.PartSearch.Dto.PartSearch.Templates { internal class NsPlaceholder { } }
namespace Melnotro.Edp.PartSearch.Views.ViewModels.Parameters { internal class NsPlaceholder { } }
