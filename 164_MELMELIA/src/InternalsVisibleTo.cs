using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("MelPrograms2.Tests")]
