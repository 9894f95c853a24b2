/*
 * Describes the state that a repository loads and saves: part position, library choice, model
 * identity and syntax, the current model editor, and observable collections of parameters and
 * sources. It also declares the BeginInitialize/EndInitialize pair and ValidateModel.
 */
using Melnotro.Controls.Wpf;
using SimModel.DataModels.ImplementationsData;
using SimModel.Models.Editors;
using SimModel.Models.Parameters;

namespace SimModel.Models
{
    public interface IImplementationDataSource
    {
        void BeginInitialize();
        void EndInitialize();

        int CurrentPartNumber { get; set; }
        int TotalPartCount { get; set; }
        bool UseIntegratedLibrary { get; set; }
        string ModelName { get; set; }
        string ModelSource { get; set; }
        string LegacyModelKind { get; set; }
        string LegacyModelSubKind { get; set; }
        string Syntax { get; set; }
        string ModelCacheLocation { get; set; }
        ISimImplementationEditor ModelEditor { get; }
        ObservableCollectionEx<ParameterModel> Parameters { get; }
        ObservableCollectionEx<ModelSourceModel> Sources { get; }

        void ValidateModel();
    }
}
