// Namespace imported by src/Extensions.cs and src/BomExportFactory.cs ("using Common;") for BomException,
// which is declared in Melnotro.BOM; nothing else of it is used here.
namespace Melnotro.BOM.Common
{
}
