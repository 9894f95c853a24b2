/*
 * Holds category display names as compile-time constants. Each recognizer's Category method
 * returns one of them, so changing a value changes the category name that recognizer reports.
 */
namespace LibraryMigrator.Engine.CategoryRecognizer
{
	/// <summary>
	/// Because these are const fields, their values are copied into any assembly that references
	/// them at compile time. A changed value reaches those assemblies only after they are rebuilt.
	/// </summary>
	public class Consts
	{
		public const string CategoryNameAmplifiers = "Amplifiers";
		public const string CategoryNameBatteries = "Batteries";
		public const string CategoryNameCables = "Cables";
		public const string CategoryNameCapacitors = "Capacitors";
		public const string CategoryNameConnectors = "Connectors";
		public const string CategoryNameCrystalsAndOscilators = "Crystals & Oscilators";
		public const string CategoryNameDataConverters = "Data Converters";
		public const string CategoryNameDiodes = "Diodes";
		public const string CategoryNameFasteners = "Fasteners";
		public const string CategoryNameFilters = "Filters";
		public const string CategoryNameFuses = "Fuses";
		public const string CategoryNameHeatSinks = "Heat-Sinks";
		public const string CategoryNameICs = "ICs";
		public const string CategoryNameInductors = "Inductors";
		public const string CategoryNameInterfaces = "Interfaces";
		public const string CategoryNameLEDs = "LEDs";
		public const string CategoryNameLogics = "Logics";
		public const string CategoryNameMechanicals = "Mechanicals";
		public const string CategoryNameMemory = "Memory";
		public const string CategoryNameMetalScreeningBoxes = "Metal Screening Boxes";
		public const string CategoryNamePCBModules = "PCB Modules";
		public const string CategoryNameProcessors = "Processors";
		public const string CategoryNamePowerSupplies = "Power Supplies";
		public const string CategoryNameRelays = "Relays";
		public const string CategoryNameResistors = "Resistors";
		public const string CategoryNameSockets = "Sockets";
		public const string CategoryNameSwitches = "Switches";
		public const string CategoryNameTestPoints = "Test Points";
		public const string CategoryNameTransformers = "Transformers";
		public const string CategoryNameTransistors = "Transistors";
		public const string CategoryNameUncategorized = "Uncategorized";
	}
}
