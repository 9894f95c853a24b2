using System.Runtime.CompilerServices;

// The tests read a host project through the internal project reader (PCB_Project).
[assembly: InternalsVisibleTo("Gost.Tests")]
