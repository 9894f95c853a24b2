// Namespaces imported by files of this part of which nothing is used (the files compile against the
// types of Melnotro.BOM.*); declared here so that the imports resolve.
namespace Melnotro.BOM.Export.Contracts { }        // src/Catalog/BomSupplyInfo.cs, ManualSupplyInfo.cs
namespace Melnotro.BOM.Contracts { }                  // src/Catalog/BomSupplyInfo.cs, ManualSupplyInfo.cs
namespace Melnotro.BOM.DesignItems { }             // src/Options/BomManagerOptions.cs
namespace Melnotro.BOM.IntLibs { }                 // src/Transforms/PartChoicesTransform.cs
namespace Melnotro.BOM.Schema.Factory { }          // src/Schema/BomGroup.cs
namespace Melnotro.BOM.Schema.GroupCollections { } // src/Schema/BomComponent.cs
