/*
 * Event payload that carries a data component and six simulation strings: type, model, file, pins,
 * netlist and defaults. Each is set once by the constructor and returned unchanged by its getter.
 */
using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.Events
{
    public class SchDataAddComponentSimImplementationEvent : SchDataEvent, ISchDataAddComponentSimImplementationEvent
	{
		private ISchDataComponent component;
		private string simulationDefaults;
		private string simulationFile;
		private string simulationModel;
		private string simulationNetlist;
		private string simulationPins;
		private string simulationType;

		/// <summary>
		/// Arguments are stored as given, with no null checks. Mind the parameter order: it runs
		/// type, model, file, pins, netlist, defaults, which differs from the field order.
		/// </summary>
		public SchDataAddComponentSimImplementationEvent(ISchDataComponent component, string simulationType, string simulationModel, string simulationFile, string simulationPins, string simulationNetlist, string simulationDefaults)
        {
			this.component = component;
			this.simulationType = simulationType;
			this.simulationModel = simulationModel;
			this.simulationFile = simulationFile;
			this.simulationPins = simulationPins;
			this.simulationNetlist = simulationNetlist;
			this.simulationDefaults = simulationDefaults;
		}

		public ISchDataComponent GetComponent() => component;

		public string GetSimulationDefaults() => simulationDefaults;

		public string GetSimulationFile() => simulationFile;

		public string GetSimulationModel() => simulationModel;

		public string GetSimulationNetlist() => simulationNetlist;

		public string GetSimulationPins() => simulationPins;

		public string GetSimulationType() => simulationType;
	}
}
