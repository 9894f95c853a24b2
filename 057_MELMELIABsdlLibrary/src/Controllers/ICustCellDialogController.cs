/*
 * Contract for the custom-cell dialog of one device: a title, a path, a tree model, and adding,
 * removing and selecting definition packages.
 */
namespace MELMELIA.BsdlLibrary.Controllers
{
    internal interface ICustCellDialogController
    {
        ICustomCellInfoModel CustomCellTreeModel { get; }
        string DialogTitle { get; }
        string DevicePath { get; }

        void AddDefinition(string cellDefinition, params string[] packagePaths);

        void RemoveDefinition(string cellDefinition, string packagePath);

        void SelectDefinition(string packagePath, string cellDefinition);
    }
}
