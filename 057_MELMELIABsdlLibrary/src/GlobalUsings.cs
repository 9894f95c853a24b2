// MelmeliaFile and the other common types are in MELMELIA.Common, which BsdlFile.cs and
// CustomCell.cs use without importing it.
global using MELMELIA.Common;
