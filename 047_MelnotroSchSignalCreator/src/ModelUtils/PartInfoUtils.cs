/*
 * Builds and fixes up part parameter sets. GetParametersFromPart reads a component's own
 * parameters first. It then adds virtual entries for Comment, Description, library reference,
 * library name, database table name (for database libraries), component kind and each model type.
 * A same-named real parameter is only flagged virtual, not replaced. TryToFindAndFillSpecialValues
 * makes repeated passes over a parameter map, filling formula-valued parameters through
 * TryToFillSpecialValue. The private helpers answer built-in system names and decide whether a
 * found value is written back.
 */
using Melnotro.Edp.Interfaces;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Core.InterfaceProviders;
using Melnotro.Sch.Core.Utils;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using Melnotro.Sch.SignalCreator.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using Rt_Schematic;
using RT_SchDataModel;
using RT_Workspace;
using ISchDataParameter = RT_SchDataModel.ISchDataParameter;
using SchematicUtils = Melnotro.Sch.Core.DesignUtils.SchematicUtils;
using Consts = RT_Workspace.Consts;

namespace Melnotro.Sch.SignalCreator.ModelUtils
{
    public static partial class PartInfoUtils
    {
        public static ParametersProvider GetParametersFromPart(Part part, ProjectData project)
        {
            var parametersProvider = new ParametersProvider(TObjectId.eComponentInstance, project);
            ISchDataComponent schDataComponent = part.SchData;

            IEnumerable<ISchDataParameter> schDataParameters =
                SchematicUtils.GetObjectsSafe<ISchDataParameter>(schDataComponent.Count, schDataComponent.GetAt);

            foreach (var schDataParameter in schDataParameters)
            {
                string name = schDataParameter.GetName();
                // TryAdd means the first parameter seen for a name is kept; only Designator is
                // created with the flag set.
                parametersProvider.TryAdd(name,
                    new ParameterInfo(schDataParameter,"Designator".Equals(name, StringComparison.OrdinalIgnoreCase)));
            }

            // After this step Comment always exists and is virtual, whether it came from a real
            // parameter or from the component's comment.
            if (!parametersProvider.Map.TryGetValue("Comment", out ParameterInfo commentParam))
            {
                commentParam = new ParameterInfo(schDataComponent.GetComment(), true);
                parametersProvider.AddOrUpdate("Comment", commentParam);
            }
            else
            {
                commentParam.SetIsVirtual(true);
            }

            // AddVirtualParameter never overwrites an existing parameter's value; it only flags it
            // virtual.
            AddVirtualParameter(parametersProvider, "Description",
                schDataComponent.GetComponentDescription());

            AddVirtualParameter(parametersProvider, "Library Reference",
                schDataComponent.GetDesignItemId());

            string sourceLibraryName = schDataComponent.GetSourceLibraryName();
            // Library Name and the model-name parameters are created with library sync disabled.
            AddVirtualParameter(parametersProvider, "Library Name", sourceLibraryName, false);
            // Database Table Name is added only when the source library is a database library
            // file.
            if (FileExtensionsHelper.IsDbLibraryFile(sourceLibraryName))
            {
                AddVirtualParameter(parametersProvider, "Database Table Name", schDataComponent.GetDatabaseTableName(),
                    false);
            }

            // The component kind value is used as an index into the kind name table.
            AddVirtualParameter(parametersProvider, "Component Kind",
                Consts.cComponentKinds[schDataComponent.GetComponentKind()]);

            IEnumerable<(string /*category*/, string /*modelParamName*/)> modelTypes =
                IoCProvider.Resolve<IModelTypesProvider>().GetModelTypes();

            foreach ((string category, string modelParamName) in modelTypes)
            {
                string modelParamValue =
                    (SchematicUtils.GetCurrentImplementation(schDataComponent, category)?.GetModelName()) ??
                    string.Empty;

                AddVirtualParameter(parametersProvider, modelParamName, modelParamValue, false);
            }

            return parametersProvider;
        }

        private static void AddVirtualParameter(ParametersProvider parametersProvider,
            string virtualParameterName, string virtualParameterValue, bool allowLibSync = true)
        {
            // A component that already has its own "Description" keeps that text; it is only
            // marked virtual.
            if (!parametersProvider.Map.TryGetValue(virtualParameterName, out ParameterInfo descriptionParameter))
            {
                descriptionParameter = new ParameterInfo(virtualParameterName, string.Empty,
                    virtualParameterValue, string.Empty, string.Empty, false, true, allowLibSync);
                parametersProvider.AddOrUpdate(virtualParameterName, descriptionParameter);
            }
            else
            {
                descriptionParameter.SetIsVirtual(true);
            }
        }

        public static void TryToFindAndFillSpecialValues(this PartInfo partInfo, ParametersProvider parametersProvider)
        {
            // Each pass starts processedCounter at the map size and subtracts every parameter that
            // is not a formula, is virtual but not Comment, or could not be filled. What remains
            // is the number filled in this pass. With 5 parameters of which 2 are filled, the
            // count is 2 and another pass runs. A pass filling none ends the loop, and ten passes
            // is the hard limit for chains of formulas.
            int iterationsCounter = 0;
            int processedCounter;

            do
            {
                iterationsCounter++;
                processedCounter = parametersProvider.Map.Count;

                foreach (ParameterInfo collectedParameterWithSpecialValue in parametersProvider.Map.Values)
                {
                    // Short-circuiting means TryToFillSpecialValue runs only for formula
                    // parameters that are either non-virtual or the Comment.
                    if (!ParameterUtils.IsFormulaString(collectedParameterWithSpecialValue.Value)
                        || (collectedParameterWithSpecialValue.IsVirtual &&
                            !collectedParameterWithSpecialValue.IsComment)
                        || !TryToFillSpecialValue(partInfo, collectedParameterWithSpecialValue, parametersProvider))
                    {
                        processedCounter--;
                    }
                }
            } while (processedCounter > 0 && iterationsCounter < 10);
        }

        /// <summary>
        /// Names match ignoring case; an unknown name returns false with an empty value.
        /// </summary>
        private static bool TryToFindInSystemParameters(string parameterNameToFind, PartInfo partInfo,
            out string parameterToFillWithValue)
        {
            bool fillSuccessful = true;
            if (parameterNameToFind.Equals("CurrentFootprint", StringComparison.OrdinalIgnoreCase))
            {
                parameterToFillWithValue = partInfo.Footprint;
            }
            else if (parameterNameToFind.Equals("VariantName", StringComparison.OrdinalIgnoreCase))
            {
                var alternatePartInfo = partInfo as AlternatePartInfo;
                // Parts that are not alternate parts get "[No Variations]".
                parameterToFillWithValue = alternatePartInfo?.ProjectVariantDescription ?? "[No Variations]";
            }
            else if (parameterNameToFind.Equals("Application_BuildNumber", StringComparison.OrdinalIgnoreCase))
            {
                parameterToFillWithValue =
                    ApplicationUtils.GetApplicationBuildNumber(partInfo.ProjectData.SpecialStringResolver);
            }
            else if (parameterNameToFind.Equals(TSystemParameterKind.eSystemParameter_LibraryVcsRevision.DisplayValue(),
                         StringComparison.OrdinalIgnoreCase))
            {
                var integratedLibraryManager = EDP.Utils.LoadIntegratedLibraryManager();
                // If the library manager cannot be loaded or the symbol is not found, a "not
                // found" message with the library identifier becomes the value.
                if (integratedLibraryManager != null &&
                    integratedLibraryManager.FindComponentSymbol(partInfo.GetLibIdentifierKind(),
                        partInfo.GetLibraryIdentifier(),
                        partInfo.GetDesignItemId(), out string sourceLibraryName, out string _))
                {
                    parameterToFillWithValue = ApplicationUtils.GetVcsRevisionString(sourceLibraryName);
                }
                else
                {
                    parameterToFillWithValue = $"{partInfo.GetLibraryIdentifier()} not found";
                }
            }
            else
            {
                fillSuccessful = false;
                parameterToFillWithValue = string.Empty;
            }

            return fillSuccessful;
        }

        private static bool TryToFillSpecialValueIfParameterIsValid(ParameterInfo collectedParameterWithSpecialValue,
            string parameterToFillWithName, string parameterToFillWithValue, string parameterToFillWithRawValue,
            HierarchyPath hierarchyPath, out bool shouldBeProcessedAgain)
        {
            // A value that directly refers to its own parameter is left unchanged, is not
            // reprocessed, and reports failure.
            if (ParameterUtils.IsDirectlyRecursive(parameterToFillWithName, parameterToFillWithValue))
            {
                shouldBeProcessedAgain = false;
                return false;
            }

            // An empty result is written only when the raw value is an asterisk or the hierarchy
            // path is not empty; otherwise the old value stays, yet the call still returns true.
            if (parameterToFillWithValue != string.Empty ||
                parameterToFillWithRawValue.IsAsterisk() ||
                !hierarchyPath.IsEmpty())
            {
                collectedParameterWithSpecialValue.SetValue(parameterToFillWithValue);
            }

            // A result that is itself a formula marks the parameter for another pass.
            shouldBeProcessedAgain = ParameterUtils.IsFormulaString(parameterToFillWithValue);
            return true;
        }
    }
}
