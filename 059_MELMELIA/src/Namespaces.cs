// Namespaces that files of this part import but whose types they do not use (or that the part's
// missing sources declared); declared here so the imports resolve.
namespace MELMELIA.Generic { }
namespace MELMELIA.Logging { }
namespace MELMELIA.Utilities { }
namespace MELMELIA.Analysis { }
namespace MELMELIA.Analysis.NetApi { }
namespace MELMELIA.ExternalHardware { }
namespace MELMELIA.JTAG { }
namespace MELMELIA.JTAG.Analysis { }
namespace MELMELIA.TestCode { }
namespace MELMELIA.Common.Pins { }
namespace MELMELIA.Common.Datastructures { }
namespace MELMELIA.Common.Reflection { }
