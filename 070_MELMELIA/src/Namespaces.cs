// Namespaces of the native half's headers that the value files import; no managed type of theirs is used.
namespace MELMELIA.Common.XJString { }
namespace MELMELIA.Common.ExtensionMethods { }
namespace MELMELIA.Common.Interfaces { }
namespace MELMELIA.Common.Utils { }
