/*
 * Resolves a module's source to an absolute path, by default against the file name of its
 * document.
 */
using Melnotro.Designer.SystemDesign.ExternalData.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Helpers
{
    internal static class ModuleHelper
    {
        internal static string GetSourceAsAbsolutePath(this Module module, string basePath)
        {
            return ExternalDataConsumerHelper.GetSourceAsAbsolutePath(module, basePath);
        }

        internal static string GetSourceAsAbsolutePath(this Module module)
        {
            // Needs module.Document to be set, or this throws NullReferenceException.
            return module.GetSourceAsAbsolutePath(module.Document.FileName);
        }
    }
}
