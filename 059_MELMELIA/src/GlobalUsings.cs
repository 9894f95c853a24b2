// Files in MELMELIA.NetClasses name the XJInteger namespace (MELMELIA.Common.XJInteger, in common.dll) by its last part.
global using XJInteger = MELMELIA.Common.XJInteger;
