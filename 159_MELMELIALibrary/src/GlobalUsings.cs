// Namespace the library files use without importing it in every file.
global using MELMELIA.Common;
