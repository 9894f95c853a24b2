// Namespace imported by src/Melnotro.BOM.Export.PDF.cs of which nothing is used; declared here so that the import resolves.
namespace Melnotro.BOM.Export.Contracts { }
