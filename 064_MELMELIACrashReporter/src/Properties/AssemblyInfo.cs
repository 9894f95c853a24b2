using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("MelPrograms.Tests")]
