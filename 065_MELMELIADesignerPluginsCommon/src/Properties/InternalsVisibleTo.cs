using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("MelPrograms.Tests")]
[assembly: InternalsVisibleTo("MELMELIA.Melnotro")]
