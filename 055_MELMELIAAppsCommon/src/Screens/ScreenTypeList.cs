/*
 * Scans an assembly once, in the constructor, for screen types: concrete ScreenBase subclasses in
 * the given namespace that carry ScreenIdAttribute. Enumeration then walks this fixed list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MELMELIA.Reflection;

namespace MELMELIA.AppsCommon.Screens
{
    public class ScreenTypeList : IEnumerable<System.Type>
    {
        private readonly List<System.Type> m_screenTypes;

        public ScreenTypeList(Assembly assembly, string nameSpace)
        {
            // If any type in the assembly fails to load, GetTypes throws
            // ReflectionTypeLoadException and no list is built.
            IEnumerable<System.Type> e = from t in assembly.GetTypes()
                                         where t.InNamespace(nameSpace) 
                                                && !t.IsAbstract 
                                                && t.IsSubclassOf(typeof(ScreenBase))
                                                && t.HasAttribute<ScreenIdAttribute>()
                                         select t;

            // ToList runs the reflection query here once instead of on every enumeration.
            m_screenTypes = e.ToList();
        }

        public IEnumerator<System.Type> GetEnumerator() => m_screenTypes.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => m_screenTypes.GetEnumerator();
    }
}
