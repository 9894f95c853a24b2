// Older names of core types that files of this part use.
global using ComponentType = MELMELIA.NetClasses.NCCompType;
global using CommonControlValue = MELMELIA.ConnectionTest.CTNetDrive;
global using ConstOrigin = MELMELIA.Common.ConstProviderPriority;
global using CTNetVal = MELMELIA.ConnectionTest.CTValue;
