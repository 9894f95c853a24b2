// Files of this part name these core interfaces by the namespaces they import (MELMELIA.Collections,
// MELMELIA.Serialization); the interfaces are declared in commoncs under MELMELIA.Common.
global using IHasKey = MELMELIA.Common.IHasKey;
global using ISerializerModule = MELMELIA.Common.Serialization.ISerializerModule;
// RTTruthTable names the truth-table snapshot by the namespace it imports; it is nested in LogicDynamicCore.
global using RTTruthTableDynamicState = MELMELIA.Runtime.Circuit.LogicDynamicCore.RTTruthTableDynamicState;
// Older names of core types that files of this part use.
global using NCCellDrive = MELMELIA.NetClasses.NCCellContext;
global using NCDriveField = MELMELIA.NetClasses.NCCellInstr;
global using ComponentType = MELMELIA.NetClasses.NCCompType;
global using NetConstantValueSourcePriority = MELMELIA.Common.ConstProviderPriority;
