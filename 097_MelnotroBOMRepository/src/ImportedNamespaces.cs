// Namespaces imported by files of this part of which nothing is used; declared here so that the imports resolve.
namespace rt_TML { }                                      // src/Extensions.cs, MultiVariantComponentProvider.cs
namespace RT_XMLParser.Common { }                         // src/Extensions.cs, MultiVariantComponentProvider.cs
namespace RTW_APIBridge { }                               // src/Extensions.cs, MultiVariantComponentProvider.cs
namespace CommonEnums { }                                 // src/Extensions.cs
namespace Melnotro.Edp.SupplyChainAPI.Contracts.Common { } // src/Extensions.cs, MultiVariantComponentProvider.cs
namespace Melnotro.BOM.Contracts { }                      // src/Extensions.cs, MultiVariantComponentProvider.cs

namespace Melnotro.BOM
{
    // Imported with "using static" by src/RepositoryComponent.cs, SingleVariantComponentProvider.cs,
    // VcsDocumentRevision.cs; the extensions they call are those of Melnotro.BOM.Common.
    internal static class Extensions { }
}
