// Namespaces the files import (using) but take no type from; declared here so the imports resolve.
namespace DXP.Classes.Document { }
namespace Melnotro.Dxp.Classes.Utils { }
namespace Melnotro.Edp.Classes.Bom { }
