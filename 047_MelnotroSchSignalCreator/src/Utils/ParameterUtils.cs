/*
 * Supplies parameter helpers for signal compilation and formula evaluation: recognising formula
 * strings and self-references, computing values for built-in parameter names, flagging directive
 * names, and generating the special-string entries that FormulaEvaluatorUtils merges into its
 * evaluation table. Override values are computed at call time from the clock, file paths, the
 * project and sheet-number annotations, so repeated calls can differ. Workspace project state is
 * read only on the main thread; other threads get only a fixed VariantName entry.
 */
using Melnotro.Edp.Interfaces;
using Melnotro.Sch.Base.Settings;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Base.Utils.FormulaEvaluator;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Utils;
using Melnotro.Sch.SignalCreator.Extensions;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using RT_SchDataModel;
using Rt_EDMS;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

#nullable enable
namespace Melnotro.Sch.SignalCreator.Utils
{
    public static class ParameterUtils
    {
        public static bool IsFormulaString(this string value)
        {
            return FormulasUtils.IsFormulaString(value);
        }

        /// <summary>
        /// Drops the first character of a formula value and unquotes the rest; the value is
        /// directly recursive when what remains equals the parameter's own name, ignoring case.
        /// </summary>
        public static bool IsDirectlyRecursive(string name, string value)
        {
            return ParameterUtils.IsFormulaString(value) && value.Substring(1).Unquote().Equals(name, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns true with a computed value for a fixed set of built-in names; any other name
        /// gives false and an empty value.
        /// </summary>
        public static bool TryGetParameterOverrideValue(
            ISchDataParameter parameterData,
            SchematicData schematic,
            HierarchyPath? hierarchyPath,
            CompilationType parameterType,
            out string parameterOverrideValue)
        {
            string name = parameterData.GetName();
            // Dates and times use the current culture's short date and long time patterns at the
            // moment of the call.
            if (name.Equals("CurrentDate", StringComparison.OrdinalIgnoreCase))
                parameterOverrideValue = DateTime.Now.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);
            else if (name.Equals("CurrentTime", StringComparison.OrdinalIgnoreCase))
                parameterOverrideValue = DateTime.Now.ToString(CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern);
            else if (name.Equals("DocumentFullPathAndName", StringComparison.OrdinalIgnoreCase))
                parameterOverrideValue = IoCProvider.Resolve<IGlobalSettings>().IsNoGUIMode() ? PathHelper.GetFileName(schematic.GetFilePath()) : schematic.GetFilePath();
            else if (name.Equals("DocumentName", StringComparison.OrdinalIgnoreCase))
                parameterOverrideValue = PathHelper.GetFileName(schematic.GetFilePath());
            else if (name.Equals("ModifiedDate", StringComparison.OrdinalIgnoreCase))
                parameterOverrideValue = FileHelper.GetLastWriteTime(schematic.GetFilePath()).ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);
            else if (name.Equals("ProjectName", StringComparison.OrdinalIgnoreCase))
                parameterOverrideValue = PathHelper.GetFileName(schematic.GetProject().ProjectFilePath);
            else if (name.Equals("Rule", StringComparison.OrdinalIgnoreCase))
            {
                // Rule counts as overridden only when its description is non-empty; an empty
                // description returns false with an empty value.
                parameterOverrideValue = parameterData.GetDescription() ?? string.Empty;
                return parameterOverrideValue.Length != 0;
            }
            else if (name.Equals("SheetNumber", StringComparison.OrdinalIgnoreCase) && parameterType == CompilationType.eLogical && schematic.GetProject().Owner.Annotations.TryGetSheetNumberAnnotation(schematic.GetFileName(), hierarchyPath, out parameterOverrideValue))
            {
            }
            else
            {
                // Also reached for SheetNumber when compilation is not logical or no annotation
                // exists for this file and path; the out value is then reset to empty.
                parameterOverrideValue = string.Empty;
                return false;
            }
            // Every branch reaching here has assigned the value, SheetNumber through the
            // annotation lookup inside its condition.
            return true;
        }

        public static bool IsDirectiveParameterName(this string parameterName)
        {
            // Each literal is the receiver of Equals, so a null name simply returns false.
            return "Rule".Equals(parameterName, StringComparison.OrdinalIgnoreCase) || "ClassName".Equals(parameterName, StringComparison.OrdinalIgnoreCase) || "DifferentialPair".Equals(parameterName, StringComparison.OrdinalIgnoreCase) || "DifferentialPairClassName".Equals(parameterName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A lazy iterator: nothing, including the main-thread check, runs until the caller
        /// enumerates, so the enumerating thread decides which branch is taken.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, string>> CollectSpecialStringsParameters(
          ProjectData project,
          IReadOnlyDictionary<string, string> parameters,
          SchematicData schematic)
        {
            yield return new KeyValuePair<string, string>("Application_BuildNumber", ApplicationUtils.GetApplicationBuildNumber(project.SpecialStringResolver));
            // One entry per EDM special string name, each resolved through the project's
            // special-string resolver.
            foreach (string str in (IEnumerable<string>) Rt_EDMS.Consts.cEDM_SpecialStrings.Values)
                yield return new KeyValuePair<string, string>(str, ApplicationUtils.GetEDMSpecialStringValue(str, project.SpecialStringResolver));
            // Off the main thread PCBConfigurationName is omitted and VariantName is the fixed
            // placeholder.
            if (SynchronizationContext.Instance.IsMainThread())
            {
                RT_Workspace.IProject originalProject = project.Owner.OriginalProject;
                yield return new KeyValuePair<string, string>("PCBConfigurationName", originalProject?.DM_GetDefaultConfigurationName() ?? string.Empty);
                // A missing project or variant also yields the placeholder.
                yield return new KeyValuePair<string, string>("VariantName", originalProject?.DM_CurrentProjectVariant()?.DM_Description() ?? "[No Variations]");
            }
            else
                yield return new KeyValuePair<string, string>("VariantName", "[No Variations]");
            // Revision entries are produced only when some parameter value starts with
            // =VersionControl_ in any case; otherwise no version-control lookup is made.
            if (parameters.Values.Any<string>((Func<string, bool>) (paramValue => paramValue != null && paramValue.StartsWith("=VersionControl_", StringComparison.OrdinalIgnoreCase))))
            {
                string displayValue1 = RT_Workspace.TSystemParameterKind.eSysParameter_VCS_Revision.DisplayValue();
                // The document revision is looked up under a name suffixed with the sheet's path
                // relative to the project folder; the workspace revision below uses the plain name
                // and the project folder.
                string name = ParameterUtils.GetDocumentRelatedParameterName(displayValue1, Path.GetDirectoryName(project.ProjectFilePath), schematic.GetFilePath());
                yield return new KeyValuePair<string, string>(displayValue1, ApplicationUtils.GetVcsRevisionStringExt(name, project.SpecialStringResolver, schematic.GetFilePath()));
                string displayValue2 = RT_Workspace.TSystemParameterKind.eSysParameter_Workspace_VCS_Revision.DisplayValue();
                yield return new KeyValuePair<string, string>(displayValue2, ApplicationUtils.GetVcsRevisionStringExt(displayValue2, project.SpecialStringResolver, Path.GetDirectoryName(project.ProjectFilePath)));
            }
        }

        private static string GetDocumentRelatedParameterName(
            string parameterName,
            string projectDirectoryPath,
            string schematicFilePath)
        {
            // Empty paths, a sheet path not starting with the folder, or a sheet path equal to the
            // folder give an empty name.
            if (string.IsNullOrEmpty(projectDirectoryPath) || string.IsNullOrEmpty(schematicFilePath) || !schematicFilePath.StartsWith(projectDirectoryPath, StringComparison.OrdinalIgnoreCase) || string.Equals(projectDirectoryPath, schematicFilePath, StringComparison.OrdinalIgnoreCase))
                return string.Empty;
            // Example: name R, folder C:\P and file C:\P\Sub\A.sch give R_Sub\A.sch, the leading
            // backslash being trimmed.
            return parameterName + "_" + schematicFilePath.Substring(projectDirectoryPath.Length).TrimStart('\\');
        }
    }
}
