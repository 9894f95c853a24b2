// Namespaces the importers use without importing them in every file.
global using MELMELIA.Common;
global using MELMELIA.NetClasses;
