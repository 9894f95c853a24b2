using System.Collections;
using System.Linq;

namespace MELMELIA.XJEase.Symbols
{
    /// <summary>
    /// The functions of one scope, keyed by name; overloads share a name, so a name maps to every
    /// function declared with it, in the order they were added.
    /// </summary>
    internal class FunctionCollection : IEnumerable<FunctionSymbol>
    {
        private readonly Dictionary<string, List<FunctionSymbol>> m_byName = new Dictionary<string, List<FunctionSymbol>>();

        public void Add(FunctionSymbol function)
        {
            if (!m_byName.TryGetValue(function.Name, out var list))
            {
                m_byName[function.Name] = list = new List<FunctionSymbol>();
            }
            list.Add(function);
        }

        public bool Remove(FunctionSymbol function)
        {
            if (!m_byName.TryGetValue(function.Name, out var list) || !list.Remove(function))
            {
                return false;
            }
            if (list.Count == 0)
            {
                m_byName.Remove(function.Name);
            }
            return true;
        }

        public bool TryGetValue(string name, out IEnumerable<FunctionSymbol> functions)
        {
            bool found = m_byName.TryGetValue(name, out var list);
            functions = list;
            return found;
        }

        public IEnumerator<FunctionSymbol> GetEnumerator() => m_byName.Values.SelectMany(l => l).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
