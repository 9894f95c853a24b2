/*
 * Exposes the read-only results of a parsed model: its identifying strings, a netlist template,
 * parameter dictionaries keyed by name, pin names and a port mapping.
 */
using System.Collections.Generic;
using SimModel.DataModels.ImplementationsData;

namespace SimModel.Models.Editors
{
    public interface ISimImplementationEditor
    {
        string ModelKind { get; }
        string ModelSubKind { get; }
        string SpicePrefix { get; }
        string ModelTypeName { get; }
        string Syntax { get; }
        string NetlistTemplate { get; }
        Dictionary<string, ParameterData> ElementParameters { get; }
        Dictionary<string, ParameterData> ModelParameters { get; }
        Dictionary<string, ParameterData> Parameters { get; }
        List<string> PinNames { get; }
        PortMapping PortMapping { get; }
    }
}
