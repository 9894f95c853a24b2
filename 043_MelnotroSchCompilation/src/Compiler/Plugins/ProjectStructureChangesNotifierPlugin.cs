/*
 * Decides on each compilation whether the original project should be told that its structure may
 * have changed. A change counts when the structure differences carry StructuresAreDifferent or
 * when auto sheet numbering was switched. While numbering stays on, a change also counts when the
 * documents order id or the device sheet editing setting differs from the previous call. The
 * previous values live in instance fields, so each comparison is against the last Execute call on
 * this same instance.
 */
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.SignalCreator.ProjectUtils;
using RT_Workspace;
using System;
using Melnotro.Sch.Base.Settings;
using Melnotro.Sch.Core.Model;

namespace Melnotro.Sch.Compilation.Compiler.Plugins
{
    public class ProjectStructureChangesNotifierPlugin : ICompilerPlugin
    {
        /// <summary>
        /// These start as false and an empty Guid, so a first call with auto numbering on reports a
        /// change through the switch check.
        /// </summary>
        private bool prevAutoSheetNumberingOptionValue;
        private Guid prevProjectDocumentsOrderId;
        private bool prevAllowDeviceSheetEditingOptionValue;

        public void Execute(PluginsInput input, PluginsResult result)
        {
            var project = input.Project;
            bool autoSheetNumberingOptionValue = project.GetOptions().AutoSheetNumbering;
            var projectDocumentsOrderId = project.ProjectDocumentsOrder.Id;
            bool allowDeviceSheetEditingOptionValue = IoCProvider.Resolve<IGlobalSettings>().GetAllowDeviceSheetEditing();

            bool projectStructureChanged =
                input.ProjectStructuresDiffs.HasFlag(ProjectStructuresDifferences.StructuresAreDifferent) ||
                HaveAutoSheetNumberingActivityOrContentBeenModified(autoSheetNumberingOptionValue, projectDocumentsOrderId,
                    allowDeviceSheetEditingOptionValue);

            if (projectStructureChanged)
            {
                IProjectContainer container = project.Owner;
                IProject originalProject = container.OriginalProject;

                if (originalProject != null)
                {
                    // Register a unique notification so the original project learns that its structure has potentially
                    // changed once the compilation is done
                    container.RegisterUniqueCompilationNotification(() => originalProject.DM_ProjectStructureChanged(),
                        project.Version, CompileNotificationType.ProjectStructureChanged);
                }
            }

            // Stored on every call, including when nothing changed or there is no original
            // project, so the next call compares against this compilation.
            prevAutoSheetNumberingOptionValue = autoSheetNumberingOptionValue;
            prevProjectDocumentsOrderId = projectDocumentsOrderId;
            prevAllowDeviceSheetEditingOptionValue = allowDeviceSheetEditingOptionValue;
        }

        private bool HaveAutoSheetNumberingActivityOrContentBeenModified(bool autoSheetNumberingOptionValue, Guid projectDocumentsOrderId,
            bool allowDeviceSheetEditingOptionValue)
        {
            bool hasBeenModified = false;
            if (autoSheetNumberingOptionValue != prevAutoSheetNumberingOptionValue)
            {
                hasBeenModified = true;
            }
            else if (autoSheetNumberingOptionValue)
            {
                // With numbering off, order and device editing changes are ignored; with it on,
                // the same order id but device editing going from false to true gives true.
                hasBeenModified = projectDocumentsOrderId != prevProjectDocumentsOrderId ||
                                    allowDeviceSheetEditingOptionValue != prevAllowDeviceSheetEditingOptionValue;
            }

            return hasBeenModified;
        }
    }
}
