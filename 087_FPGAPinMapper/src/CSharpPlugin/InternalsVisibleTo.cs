using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Fpga.Tests")]
