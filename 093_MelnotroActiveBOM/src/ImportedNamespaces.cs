// Namespaces imported by files of this part of which nothing is used; declared here so that the imports resolve.
namespace Melnotro.BOM.Variants { }          // src/Catalog/*CatalogItem.cs (Custom, ManualVault, PlaceHolder, Process, Reserved)
namespace Melnotro.BOM.Contracts { }         // src/Catalog/ActiveBomSolution.cs, src/Options/BomDocument*Options.cs
namespace Melnotro.ActiveBOM.Contracts { }   // src/Options/ActiveBomManagerOptions.cs, BomDocument*Options.cs
namespace Melnotro.ActiveBom { }             // src/Validation/*Check.cs
