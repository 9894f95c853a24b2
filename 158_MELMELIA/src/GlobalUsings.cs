// Namespaces the part's files use without importing them in every file.
global using System;
global using System.Collections.Generic;
global using JetBrains.Annotations;
global using XJInteger = MELMELIA.Common.XJInteger;
global using MELMELIA.Common;
global using MELMELIA.IO;
global using MELMELIA.Preamble;
global using DeterministicMarshalByRefObject = MELMELIA.Runtime.DeterministicMarshalByRefObject;
global using ISerializerModule = MELMELIA.Common.Serialization.ISerializerModule;
global using XJModuleManifest = MELMELIA.Assemblies.XJModuleManifest;
global using ITracker = MELMELIA.Errors.ITracker;
global using System.Linq;
global using FileValue = MELMELIA.XJEase.Target.FileValue;
global using MELMELIA.NetClasses;
