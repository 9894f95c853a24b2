// Namespaces the painter's files import that contribute no types they still use.
namespace RT_BasicTypes { }
namespace Rt_Graphics { }
namespace Graphics { }
namespace rt_util_obj { }
namespace rt_util_gen { }
namespace DXPInterfaces { }
namespace Rt_GeoObjects { }
namespace DXP.Nlog { }
namespace DXP.Kernel.Basic { }
namespace SchDrawingObjects { }
namespace SchPainter.Extensions { }
namespace Melnotro.Edp.Classes.Utility { }
namespace Melnotro.Sch.Painter.Primitives { }
namespace Melnotro.Sch.Painter.Exceptions { }
namespace Melnotro.GeometryMaker.SharpDX { }
