// Namespaces that files of this part import but whose types they do not use; declared here so
// the imports resolve.
namespace MELMELIA.Common.Extensions { }
namespace MELMELIA.Common.Datastructures { }
namespace MELMELIA.ProjectClasses.AutoTests { }
namespace MELMELIA.AppsCommon.Interfaces { }
namespace MELMELIA.Controls.SGrid.Model { }
namespace DevAge.ComponentModel.Validator { }
// The library browser's tree models are those of MELMELIA.Controls.TreeModel (057 declares it the same way).
namespace MELMELIA.Controls.Trees.Model { }
