/*
 * Keeps the parameter list of the inherited implementation data in step with a
 * SimImplementationFile. FillImplementationData copies the model fields from the file and then
 * reconciles Parameters against the file's parameters. SaveImplementationData pushes
 * UpdatedParameters back into the file. The delete and fill passes skip five reserved names
 * (Netlist, Kind, SubKind, Spice Prefix, Excluded Parts), compared case-insensitively. Their
 * values travel through the dedicated ModelNetlist, ModelKind, ModelSubKind, ModelPrefix and
 * ExcludedParts properties instead.
 */
using Rt_Schematic;
using SimModel.DataModels.ImplementationFiles;
using SimModel.Infrastructure;

namespace SimModel.DataModels.ImplementationsData.EDMSImplementationsData
{
    public class EdmsInternalImplementationData : ImplementationData
    {

        /// <summary>
        /// The file is the source when filling and the target when saving. It is set only by the
        /// constructor.
        /// </summary>
        private readonly SimImplementationFile implementationFile;

        private void FillParameters()
        {
            // Walks backwards so that deleting entry j does not shift entries not yet visited.
            // Non-reserved entries with no matching file parameter are removed, and reserved ones
            // are kept.
            for (int j = Parameters.Count - 1; j >= 0; j--)
            {
                ParameterData parameterData = ImplementationDataUtils.Get(Parameters, j);

                if (!StringUtils.StringsEqualIgnoreCase(parameterData.Name, "Netlist") &&
                    !StringUtils.StringsEqualIgnoreCase(parameterData.Name, "Kind")    &&
                    !StringUtils.StringsEqualIgnoreCase(parameterData.Name, "SubKind") &&
                    !StringUtils.StringsEqualIgnoreCase(parameterData.Name, "Spice Prefix") &&
                    !StringUtils.StringsEqualIgnoreCase(parameterData.Name, "Excluded Parts") &&
                    implementationFile.GetParameterByName(parameterData.Name) == null)
                {
                    ImplementationDataUtils.Delete(Parameters, j);
                }
            }

            // Adds each non-reserved file parameter that is missing and overwrites the value of
            // those present. Each copied entry is forced to string type, default read-only state
            // and non-component, even if it already existed.
            for (int i = 0; i <= implementationFile.ParameterCount - 1; i++)
            {
                ImplementationParameter implementationParameter = implementationFile.GetParameterByIndex(i);

                if (!StringUtils.StringsEqualIgnoreCase(implementationParameter.Name, "Netlist") &&
                    !StringUtils.StringsEqualIgnoreCase(implementationParameter.Name, "Kind")    &&
                    !StringUtils.StringsEqualIgnoreCase(implementationParameter.Name, "SubKind") &&
                    !StringUtils.StringsEqualIgnoreCase(implementationParameter.Name, "Spice Prefix") &&
                    !StringUtils.StringsEqualIgnoreCase(implementationParameter.Name, "Excluded Parts"))
                {
                    ParameterData parameterData = ImplementationDataUtils.GetByName(Parameters, implementationParameter.Name);
                    if (parameterData == null)
                    {
                        parameterData = new ParameterData();
                        parameterData.Name = implementationParameter.Name;
                        ImplementationDataUtils.AddParameter(Parameters, parameterData);
                    }

                    parameterData.Value = implementationParameter.Value;
                    parameterData.ParameterType = Rt_Schematic.TParameterType.eParameterType_String;
                    parameterData.ReadOnlyState = default(TParameter_ReadOnlyState);
                    parameterData.IsComponentParameter = false;
                }
            }
        }

        private void SaveParameters()
        {
            // A null UpdatedParameters means there is nothing to save, and the file is left
            // untouched.
            if (UpdatedParameters == null)
                return;

            // Iterates backwards for the same index-shift reason as the fill pass. File parameters
            // not named in UpdatedParameters are deleted, except the reserved names.
            for (int i = implementationFile.ParameterCount - 1; i >= 0; i--)
            {
                ImplementationParameter parameter = implementationFile.GetParameterByIndex(i);

                if (!StringUtils.StringsEqualIgnoreCase(parameter.Name, "Netlist") &&
                    !StringUtils.StringsEqualIgnoreCase(parameter.Name, "Kind")    &&
                    !StringUtils.StringsEqualIgnoreCase(parameter.Name, "SubKind") &&
                    !StringUtils.StringsEqualIgnoreCase(parameter.Name, "Spice Prefix") &&
                    !StringUtils.StringsEqualIgnoreCase(parameter.Name, "Excluded Parts") &&
                    ImplementationDataUtils.GetByName(UpdatedParameters, parameter.Name) == null)
                {
                    implementationFile.DeleteParameter(i);
                }
            }

            // Updates file parameters by name or appends new ones. Unlike the delete pass, this
            // loop does not filter reserved names.
            for (int j = 0; j <= UpdatedParameters.Count - 1; j++)
            {
                ParameterData parameterData = ImplementationDataUtils.Get(UpdatedParameters, j);

                ImplementationParameter parameter = implementationFile.GetParameterByName(parameterData.Name);
                if (parameter != null)
                {
                    parameter.Value = parameterData.Value;
                }
                else
                {
                    implementationFile.AddParameter(parameterData.Name, parameterData.Value);
                }
            }
        }

        public EdmsInternalImplementationData(SimImplementationFile implementationFile)
        {
            this.implementationFile = implementationFile;

            // The component library is identified by full path.
            ComponentLibIdentifierKind = RT_Library.TLibIdentifierKind.eLibIdentifierKind_FullPath;
        }

        public override void LoadModelFile(bool useComponentLibrary, string libraryIdentifier, string modelName, string modelLocation, bool useIntOrDbLibrary)
        {
            // Adds nothing to the base behaviour.
            base.LoadModelFile(useComponentLibrary, libraryIdentifier, modelName, modelLocation, useIntOrDbLibrary);
        }

        public override void SaveImplementationData()
        {
            SaveParameters();
        }

        public override void FillImplementationData()
        {
            ModelDescription = implementationFile.Description;
            ModelName = implementationFile.ModelName;
            ModelLocation = implementationFile.ModelFilename;
            // The file supplies neither a cache location nor a map, so both are reset to empty
            // strings.
            ModelCacheLocation = string.Empty;

            ModelMap = "";
            ModelNetlist = implementationFile.NetList;
            ModelKind = implementationFile.Kind;
            ModelSubKind = implementationFile.SubKind;
            ModelPrefix = implementationFile.SpicePrefix;
            ExcludedParts = implementationFile.ExcludedParts;
            Syntax = implementationFile.Syntax;

            FillParameters();
        }
    }
}
