using System.Runtime.CompilerServices;

// The layout viewer's tests in this tree (the code base names its own test assembly, LayoutViewerTest, in Layer.cs).
[assembly: InternalsVisibleTo("MelViewers.Tests")]
[assembly: InternalsVisibleTo("MelUi.Tests")]
