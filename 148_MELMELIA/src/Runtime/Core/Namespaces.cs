// Namespaces that files of this part import but whose types they do not use.
namespace MELMELIA.Common.Logging { }
namespace MELMELIA.Runtime.Extensions { }
namespace MELMELIA.Runtime.BitCode { }
namespace MELMELIA.Runtime.LogicDynamicCore { }
namespace MELMELIA.Diagnostics { }
namespace MELMELIA.Simulation { }
namespace CommonCS { }
namespace REPAlgorithms { }
