// Namespaces that files of this part import but whose types they do not use; declared here so
// the imports resolve.
namespace MELMELIA.Odb.Utilities { }
namespace MELMELIA.Odb.Drawing { }
namespace MELMELIA.Odb.Rt { }
namespace MELMELIA.Utility { }
namespace MELMELIA.Graphics { }
namespace MELMELIA.LayoutViewer.Primatives { }
namespace MELMELIA.LayoutViewer.Model { }
namespace ProjectClasses.Controls { }
