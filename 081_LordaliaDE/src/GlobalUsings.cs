// The design editor declarations filed under 163 (namespace Lordalia.LE) are built in this assembly.
global using Lordalia.DE;
global using Lordalia.LE;
