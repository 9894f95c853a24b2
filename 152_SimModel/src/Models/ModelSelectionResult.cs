/*
 * Carries the outcome of a model selection: success, chosen name, type, path, library identifier
 * and any parsed implementation file.
 */
using SimModel.DataModels.ImplementationFiles;

namespace SimModel.Models
{
    public struct ModelSelectionResult
    {
        /// <summary>
        /// The failure value has Success false, ModelType -1, empty strings and no file. It differs
        /// from default(ModelSelectionResult), which has ModelType 0 and null strings.
        /// </summary>
        public static ModelSelectionResult EmptyResult { get; } = new ModelSelectionResult(false, string.Empty, -1, string.Empty, string.Empty, null);

        public ModelSelectionResult(bool success, string modelName, int modelType, string modelPath, string libraryIdentifier, SimImplementationFile implementationFile)
        {
            Success = success;
            ModelName = modelName;
            ModelType = modelType;
            ModelPath = modelPath;
            LibraryIdentifier = libraryIdentifier;
            ImplementationFile = implementationFile;
        }
        
        public bool Success { get; }
        
        public string ModelName { get; }
        
        public int ModelType { get; }
        
        public string ModelPath { get; }
        
        public string LibraryIdentifier { get; }

        public SimImplementationFile ImplementationFile { get; }
    }
}
