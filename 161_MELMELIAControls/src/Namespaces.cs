// Namespaces that files of this part import but whose types they do not use; declared here so
// the imports resolve.
namespace CommonCS.Extensions { }
namespace CommonCS.Extensions.Meta { }
namespace MELMELIA.Common.Extensions { }
namespace MELMELIA.Common.Utility { }
namespace MELMELIA.ComponentModel { }
namespace MELMELIA.Controls.Styles { }
namespace MELMELIA.Core.API { }
namespace MELMELIA.Core.Properties { }
namespace MELMELIA.DI.Containers { }
namespace MELMELIA.ExternalHardware { }
namespace MELMELIA.ExternalHardware.ExternalBoards { }
namespace MELMELIA.Common.Windows { }
namespace MELMELIA.Controls.FileEditor.Editors { }
