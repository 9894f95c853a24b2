using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Mba.Tests")]
