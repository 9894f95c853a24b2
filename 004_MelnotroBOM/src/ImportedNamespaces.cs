// Namespaces of the host SDK imported by files of this part of which nothing is used; declared here so that the imports resolve.
namespace Melnotro.Dxp.Classes { }                 // src/Filtering/BomFilterEvaluator.cs, Serializer.cs
namespace Melnotro.Dxp.Interfaces { }              // src/Filtering/BomFilterEvaluator.cs
