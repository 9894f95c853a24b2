using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("MelViewers.Tests")]
