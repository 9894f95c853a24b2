using System.Runtime.CompilerServices;

// The tests build the dialog's container as the server module does.
[assembly: InternalsVisibleTo("Migrate.Tests")]
