using System.Reflection;

// common.dll carries the family version, as commoncs.dll does (059 ConsolidatedAssemblyInfo.cs).
[assembly: AssemblyVersion("3.4.0.0")]
[assembly: AssemblyFileVersion("3.4.0.0")]
