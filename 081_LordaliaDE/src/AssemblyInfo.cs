// The design editor event provider (Lordalia.LE) creates this assembly's event sink helpers.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Lordalia.LE")]
