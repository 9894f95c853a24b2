// Namespaces imported by ConnTestAnalyser.cs and NCPinExtensions.cs whose types they do not use.
namespace ConnectionTest { }
namespace MELMELIA.Models { }
namespace MELMELIA.TestCoverage.Interfaces { }
