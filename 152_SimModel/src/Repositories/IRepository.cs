/*
 * Defines the backend that a model dialog works against. It supplies the caption, selects a model
 * from a given source, loads and saves an IImplementationDataSource, and builds model editors. It
 * also manages a loaded model file, queries and toggles per-part exclusion, lists parts and
 * parameters, and generates model text. GetCurrentPartInfo is the only asynchronous member.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Melnotro.Edp.UI.Controls;
using SimModel.DataModels.ImplementationsData.OldDXPImplementationsData;
using SimModel.Models;
using SimModel.Models.Editors;
using SimModel.Models.Parameters;
using SimModel.Models.Parts;

namespace SimModel.Repositories
{
    public interface IRepository
    {
        string GetDialogCaption();

        ModelSelectionResult TrySelectModel(ModelSource source);

        void CleanUp();

        Task<SchPartInfo> GetCurrentPartInfo(PartModel part);
        bool IsPartExcluded(PartModel part);
        void ExcludePart(PartModel part, bool value);

        void SaveData(IImplementationDataSource dataSource);
        void LoadData(IImplementationDataSource dataSource);

        /// <summary>
        /// The two overloads build an editor either from model text or from a model kind. Their
        /// parameters match the native CreateElement and CreateElementByModelKind signatures.
        /// </summary>
        ISimImplementationEditor GetModelEditor(IImplementationDataSource dataSource, string modelName, int modelType, string modelText, string syntax, bool resetParameterValues);
        ISimImplementationEditor GetModelEditor(IImplementationDataSource dataSource, string modelKind, string syntax, bool resetParameterValues);

        string GetModelFoundInPath(string modelName);
        void LoadModelFile(bool useIntegratedLibrary, string libraryIdentifier, string modelName, string modelSource);
        void ClearModelFile();
        bool IsModelFileNotEmpty();
        string GetModelFileContent();

        IList<PartModel> GetParts(ISimImplementationEditor editor);
        IList<ParameterModel> GetParameters(IImplementationDataSource dataSource);
        string GenerateModelText(IImplementationDataSource dataSource);
    }

}
