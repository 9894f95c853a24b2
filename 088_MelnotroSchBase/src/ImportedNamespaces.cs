using System;
using System.Collections.Generic;
using System.Linq;

// Namespaces BasicTypes.cs imports that no part declares.
namespace Melnotro.Rt_Classes { }
namespace Melnotro.Rt_Core { }
namespace Rt_Core { }
namespace Melnotro.CommonNames { }
namespace Melnotro.Edp.Utils { }

namespace Melnotro.Dxp.Utils
{
    public static class Utility
    {
        public static IEnumerable<T> EnumValues<T>() where T : struct, Enum
        {
            return Enum.GetValues(typeof(T)).Cast<T>();
        }
    }
}
