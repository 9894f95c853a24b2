using System.Collections.Generic;
using SimModel.DataModels.ImplementationsData;

namespace SimModel.Models.Editors
{
    /// <summary>
    /// A model as the simulation engine reads it (kind, prefix, netlist template, parameters, pins),
    /// with the implementation's parameter values kept unless told to reset them.
    /// </summary>
    public class SimImplementationEditor : ISimImplementationEditor
    {
        public SimImplementationEditor(ImplementationData implementationData, Dictionary<string, ParameterData> parameters,
            string modelName, int modelType, string modelText, string syntax, bool resetParameterValues)
            : this(implementationData, parameters, new EditorElement(modelName, modelType, modelText, syntax), resetParameterValues)
        {
        }

        public SimImplementationEditor(ImplementationData implementationData, Dictionary<string, ParameterData> parameters,
            string modelKind, string syntax, bool resetParameterValues)
            : this(implementationData, parameters, new EditorElement(modelKind, syntax), resetParameterValues)
        {
        }

        private SimImplementationEditor(ImplementationData implementationData, Dictionary<string, ParameterData> parameters,
            EditorElement element, bool resetParameterValues)
        {
            using (element)
            {
                ModelKind = element.ModelKind;
                ModelSubKind = element.ModelSubKind;
                SpicePrefix = element.SpicePrefix;
                ModelTypeName = element.ModelTypeName;
                Syntax = element.Syntax;
                NetlistTemplate = element.NetlistTemplate;
                ElementParameters = element.ElementParameters;
                ModelParameters = element.ModelParameters;
                PinNames = element.PinNames;
            }

            // The element and model parameters are listed together; both lists hold the same objects,
            // so an edit through one shows in the other.
            Parameters = new Dictionary<string, ParameterData>();
            foreach (var parameter in ElementParameters.Values)
                Parameters.AddParameter(parameter);
            foreach (var parameter in ModelParameters.Values)
                Parameters.AddParameter(parameter);

            if (!resetParameterValues && parameters != null)
            {
                foreach (var parameter in Parameters.Values)
                {
                    var stored = parameters.GetByName(parameter.Name);
                    if (stored != null)
                    {
                        parameter.Value = stored.Value;
                        parameter.IsComponentParameter = stored.IsComponentParameter;
                    }
                }
            }

            PortMapping = implementationData.PortMapping;
        }

        public string ModelKind { get; }
        public string ModelSubKind { get; }
        public string SpicePrefix { get; }
        public string ModelTypeName { get; }
        public string Syntax { get; }
        public string NetlistTemplate { get; }
        public Dictionary<string, ParameterData> ElementParameters { get; }
        public Dictionary<string, ParameterData> ModelParameters { get; }
        public Dictionary<string, ParameterData> Parameters { get; }
        public List<string> PinNames { get; }
        public PortMapping PortMapping { get; }
    }
}
