/*
 * Read-only view of one preview source, copied from a PreviewSourceDto at construction. It holds
 * the source's identity, managed flag, model previews, revision loader and a navigation command.
 * PreviewSourcesLoaderViewModel lists these and reports the selected one to its notify target.
 */
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.Search.Common.View.ViewModels.Common;
using Melnotro.Edp.Search.Common.View.ViewModels.Details.Dto;
using Melnotro.Edp.Search.Common.View.ViewModels.ModelPreviews;

namespace Melnotro.Edp.Search.Common.View.ViewModels.Details
{
    public class PreviewSourceViewModel : NotifyPropertyChangedBase
    {
        public PreviewSourceViewModel(PreviewSourceDto dto)
        {
            SourceName = dto.SourceName;
            SourceGuid = dto.SourceGuid;
            IsManaged = dto.IsManaged;
            Footprints = dto.Footprints;
            Symbol = dto.Symbol;
            SimulationModel = dto.SimulationModel;
            OtherModels = dto.OtherModels;
            RevisionInfoLoader = dto.RevisionInfoLoader;
            RevisionHrid = dto.RevisionHrid;
            NavigateToPartCommand = dto.NavigateToPartCommand;
        }

        public string SourceName { get; }
        public string SourceGuid { get; }
        public bool IsManaged { get; }
        public FootprintsPreviewViewModel Footprints { get; }
        public SymbolPreviewViewModel Symbol { get; }
        public SimModelPreviewViewModel SimulationModel { get; }
        public OtherModelsLoaderViewModel OtherModels { get; }
        public RevisionInfoLoaderViewModel RevisionInfoLoader { get;  }
        public string RevisionHrid { get; }
        public ICommand NavigateToPartCommand { get; }

        /// <summary>
        /// Returns only the source name, so controls that fall back to ToString display the name;
        /// this is null when the DTO had no name.
        /// </summary>
        public override string ToString()
        {
            return SourceName;
        }
    }
}
