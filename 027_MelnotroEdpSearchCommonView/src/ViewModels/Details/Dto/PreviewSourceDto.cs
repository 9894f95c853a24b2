/*
 * Mutable input for PreviewSourceViewModel, which copies each property once. It holds the source's
 * name, GUID and managed flag, its footprint, symbol, simulation and other model previews, the
 * revision info loader, the revision id, and a command to navigate to the part.
 */
using System.Windows.Input;
using Melnotro.Edp.Search.Common.View.ViewModels.Common;
using Melnotro.Edp.Search.Common.View.ViewModels.ModelPreviews;
using Melnotro.Edp.Search.Common.View.ViewModels.Tasks;

namespace Melnotro.Edp.Search.Common.View.ViewModels.Details.Dto
{
    public class PreviewSourceDto
    {
        public string SourceName { get; set; }
        public string SourceGuid { get; set; }
        public bool IsManaged { get; set; }
        public FootprintsPreviewViewModel Footprints { get; set; }
        public SymbolPreviewViewModel Symbol { get; set; }
        public OtherModelsLoaderViewModel OtherModels { get; set; }
        public RevisionInfoLoaderViewModel RevisionInfoLoader { get; set; }
        public string RevisionHrid { get; set; }
        public SimModelPreviewViewModel SimulationModel { get; set; }
        public ICommand NavigateToPartCommand { get; set; }
    }
}
