/*
 * Warning-level violation for a component symbol that could not be found. It stores the symbol
 * name and the library location supplied by the caller, and picks one of three messages from them.
 */
using LibraryMigrator.Contracts.Violations;

namespace LibraryMigrator.Engine.Violations
{
    public class ViolationComponentSymbolNotFound : ViolationComponentBase
    {
        private string name;
        private string location;

        protected override ViolationLevel DefaultLevel => ViolationLevel.Warning;
        public override ViolationKind Kind => ViolationKind.ComponentSymbolNotFound;

        public override string Description
        {
            get
            {
                // An empty or null name takes priority. The message then reports the missing name
                // rather than a failed lookup, whatever the location.
                if (string.IsNullOrEmpty(name))
                    return "Symbol name cannot be empty.";

                // With no location, the message refers to all available libraries. Otherwise it
                // names the given one, e.g. "Symbol R1 is not found in Passives library.".
                return string.IsNullOrEmpty(location)
                    ? $"Symbol {name} is not found in available libraries."
                    : $"Symbol {name} is not found in {location} library.";
            }
        }
        public override string ShortDescription => "Component symbol is not found.";

        public ViolationComponentSymbolNotFound(string name, string location, ServerComponent component, ViolationLevel? level = null) : base(component, level)
        {
            this.name = name;
            this.location = location;
        }
    }
}
