/*
 * Defaults are applied in the base constructor, before any derived constructor body runs, so that
 * body can still overwrite them.
 */
using MELMELIA.Common.Reflection;

namespace MELMELIA.Common
{
    // Sets every property that carries a DefaultValueAttribute to that default value.
    public abstract class AutoInitialiserBase
    {
        protected AutoInitialiserBase()
        {
            // GetType() returns the runtime subclass, so its public, non-public and static
            // properties are all scanned.
            foreach (var p in GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static))
            {
                System.ComponentModel.DefaultValueAttribute attr = p.GetAttribute<System.ComponentModel.DefaultValueAttribute>();
                if (attr != null)
                {
                    p.SetValue(this, attr.Value, null);
                }
            }
        }
    }
}
