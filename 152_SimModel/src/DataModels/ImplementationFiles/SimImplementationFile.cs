/*
 * Gives typed access to six parameters of an imported implementation file, each property tied to a
 * parameter name from SimParams. Reads go through the base class's GetParameterByName, which
 * ignores case. Writes go through CreateOrUpdateParameter, so each property reads and changes the
 * same list entry that holds the parameter.
 */
namespace SimModel.DataModels.ImplementationFiles
{
    /// <summary>
    /// Model object for container SimModel, a specific SimModel implementation file.
    /// </summary>
    public class SimImplementationFile : ImplementationFile
    {
        protected override ImplementationFile CreateNewImplementationFile()
        {
            return new SimImplementationFile();
        }

        /// <summary>
        /// A missing parameter and one whose value is empty or null both read as an empty string,
        /// so the getter cannot tell them apart.
        /// </summary>
        public string Kind
        {
            get
            {
                var parameter = GetParameterByName(SimParams.ParameterNameKind);
                return parameter?.Value ?? string.Empty;
            }
            set
            {
                // When the parameter is absent, assigning appends it to the end of the list.
                // Assigning null stores null, which then reads back as empty.
                CreateOrUpdateParameter(SimParams.ParameterNameKind, value);
            }
        }

        public string SubKind
        {
            get
            {
                var parameter = GetParameterByName(SimParams.ParameterNameSubKind);
                return parameter?.Value ?? string.Empty;
            }
            set
            {
                CreateOrUpdateParameter(SimParams.ParameterNameSubKind, value);
            }
        }

        public string SpicePrefix
        {
            get
            {
                var parameter = GetParameterByName(SimParams.ParameterNameSpicePrefix);
                return parameter?.Value ?? string.Empty;
            }
            set
            {
                CreateOrUpdateParameter(SimParams.ParameterNameSpicePrefix, value);
            }
        }

        /// <summary>
        /// Backed by the parameter named "Netlist". The lookup ignores case, so a file entry
        /// "NETLIST" is found too.
        /// </summary>
        public string NetList
        {
            get
            {
                var parameter = GetParameterByName(SimParams.ParameterNameNetlist);
                return parameter?.Value ?? string.Empty;
            }
            set
            {
                CreateOrUpdateParameter(SimParams.ParameterNameNetlist, value);
            }
        }

        public string ExcludedParts
        {
            get
            {
                var parameter = GetParameterByName(SimParams.ParameterNameExcludedParts);
                return parameter?.Value ?? string.Empty;
            }
            set
            {
                CreateOrUpdateParameter(SimParams.ParameterNameExcludedParts, value);
            }
        }

        public string Syntax
        {
            get
            {
                var parameter = GetParameterByName(SimParams.ParameterNameSyntax);
                return parameter?.Value ?? string.Empty;
            }
            set
            {
                CreateOrUpdateParameter(SimParams.ParameterNameSyntax, value);
            }
        }
    }
}
