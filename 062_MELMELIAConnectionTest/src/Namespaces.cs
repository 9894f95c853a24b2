// Namespaces that files of this part import but whose types they do not use.
namespace MELMELIA.Utils { }
namespace MELMELIA.Log { }
namespace MELMELIA.Data { }
namespace MELMELIA.NetAssembly { }
namespace MELMELIA.CircuitAnalysis.ConnTest { }
namespace MELMELIA.ConnectionTest.Log.XML { }
namespace MELMELIA.Runtime.CondDriver { }
namespace MELMELIA.Runtime.SignalGenerator { }
namespace MELMELIA.Runtime.Realtime { }
namespace MELMELIA.Runtime.DrivingControl { }
namespace MELMELIA.Runtime.Algorithms.NS { }
namespace MELMELIA.Runtime.ExternalHardware.ChainApplication { }
namespace CommonCS { }
namespace MELMELIA.Runtime.IO { }
