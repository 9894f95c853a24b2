// Rt_Schematic.TSize (the line/junction size enum) is the TSize these interfaces mean; rt_basic.TSize
// (cx/cy) is imported beside it in the schematic files.
global using TSize = Rt_Schematic.TSize;
