// Namespaces the project files use without importing them in every file.
global using MELMELIA.Common;
global using MELMELIA.IO;
global using MELMELIA.Collections;
global using MELMELIA.Preamble;
global using MELMELIA.Errors;
global using MELMELIA.NetClasses;
global using XJInteger = MELMELIA.Common.XJInteger;
global using ITracker = MELMELIA.Errors.ITracker;
global using FreqPriority = MELMELIA.Hwif.FreqPriority;
global using ConditionalDecision = MELMELIA.ConnectionTest.ConditionalDecision;
