// Namespace imported by files of this part of which nothing is used; declared here so that the import resolves.
namespace Melnotro.ActiveBOM.Contracts { }   // src/Extensions.cs, src/OutputJob/OutputSettings.cs
namespace Melnotro.BOM.Factory { }            // src/BomViolationsOutputGenerator.cs, src/OutputJob/*.cs (the BOM manager factory is Melnotro.BOM.BomManagerFactory)
