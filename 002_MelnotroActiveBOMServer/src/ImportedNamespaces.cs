// Namespaces imported by files of this part of which nothing is used; declared here so that the imports resolve.
namespace ItemManagerLib { }                                   // src/EdpCommon/ItemManager.cs, Extensions.cs
namespace InteractiveProperties.Contracts { }                  // src/Dialogs/ManualSolutionDialogViewModel.cs
namespace Melnotro.ActiveBOM.Common { }                        // src/ViewModels/BillOfMaterials.cs
namespace Melnotro.ActiveBOM.Catalog.Components { }            // src/Common/ManualSolutionHelper.cs
namespace Melnotro.ActiveBOM.Server.EdpOptions { }             // src/ViewModels/BillOfMaterials.cs
namespace Melnotro.BOM.Repository.ComponentFilesBinding { }    // src/Dialogs/AlternativeGroupDialogViewModel.cs
namespace Melnotro.BOM.Parameters { }                          // src/ViewModels/BillOfMaterials.cs
namespace Melnotro.BOM.SupplyData { }                          // src/ViewModels/BillOfMaterials.cs
namespace Melnotro.Edp.Interfaces.Document { }                 // src/ViewModels/BillOfMaterials.cs
namespace Melnotro.BOM.Extensions { }                         // src/Dialogs/ComponentsParametersToDifferentianteDialogViewModel.cs
