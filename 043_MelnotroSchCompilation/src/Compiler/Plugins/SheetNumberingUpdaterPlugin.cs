/*
 * Recomputes and writes sheet numbers when auto sheet numbering is on and something that affects
 * numbering differs from the last call. The triggers are numbering having just been switched on,
 * differing structures, a changed blanket count for auto numbering, a new documents order id, or a
 * changed device sheet editing setting. The resolver collects numbers from the documents order,
 * the schematic file paths and the structure entries, and SheetNumberingUpdater applies them to
 * the project.
 */
using Melnotro.Sch.Base.Settings;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Compilation.Compiler.PluginsUtils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Interfaces;
using Melnotro.Sch.Core.ProjectUtils;
using Melnotro.Sch.SignalCreator.Project;
using Melnotro.Sch.SignalCreator.ProjectUtils;
using System;

namespace Melnotro.Sch.Compilation.Compiler.Plugins
{
    public class SheetNumberingUpdaterPlugin : ICompilerPlugin
    {
        private bool prevAutoSheetNumberingOptionValue;
        private Guid prevProjectDocumentsOrderId;
        private bool prevAllowDeviceSheetEditingOptionValue;

        public void Execute(PluginsInput input, PluginsResult result)
        {
            var project = input.Project;
            bool autoSheetNumberingOptionValue = project.GetOptions().AutoSheetNumbering;
            ProjectDocumentsOrder projectDocumentsOrder = project.ProjectDocumentsOrder;
            bool allowDeviceSheetEditingOptionValue = IoCProvider.Resolve<IGlobalSettings>().GetAllowDeviceSheetEditing();

            if (autoSheetNumberingOptionValue)
            {
                ProjectStructuresDifferences projectStructuresDifferences = input.ProjectStructuresDiffs;

                // A false previous value also covers the first call on this instance, so numbering
                // runs then whenever the option is on.
                if (!prevAutoSheetNumberingOptionValue ||
                    projectStructuresDifferences.HasFlag(ProjectStructuresDifferences.StructuresAreDifferent) ||
                    projectStructuresDifferences.HasFlag(ProjectStructuresDifferences.AutoSheetNumberingBlanketsCountHasChanged) ||
                    projectDocumentsOrder.Id != prevProjectDocumentsOrderId ||
                    allowDeviceSheetEditingOptionValue != prevAllowDeviceSheetEditingOptionValue)
                {
                    ProjectStructure projectStructure = input.ProjectStructure;

                    ISheetNumberingResolver sheetNumberingResolver = SheetNumberingResolver.CollectSheetNumbers(
                        projectDocumentsOrder, project.GetSchematicIdToFilePath(), projectStructure.SchematicEntries,
                        projectStructure.TopSchematicId, projectStructure.NoMainPathSchematicsIds, project.SheetNumberCanBeUpdated);

                    SheetNumberingUpdater.UpdateSheetNumbers(sheetNumberingResolver, project);
                }
            }

            // Saved even while numbering is off, so turning it on later is caught through the
            // previous false value.
            prevAutoSheetNumberingOptionValue = autoSheetNumberingOptionValue;
            prevProjectDocumentsOrderId = projectDocumentsOrder.Id;
            prevAllowDeviceSheetEditingOptionValue = allowDeviceSheetEditingOptionValue;
        }
    }
}
