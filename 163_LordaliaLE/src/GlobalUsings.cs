// This library builds on the design editor interfaces of Lordalia.DE (081).
global using Lordalia.DE;
global using Lordalia.LE;
