/*
 * Records the chain of user-defined symbols being parsed as an immutable list, linked from the
 * innermost name back to the Null sentinel, so a nested name can be checked against its ancestors.
 * Enumeration yields the innermost name first; ToString reverses the order, so
 * Null.Append("a").Append("b") prints a->b.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;

namespace MELMELIA.Odb.Features
{
    internal class UserDefinedSymbolPath : IEnumerable<string>
    {
        public static readonly UserDefinedSymbolPath Null = new UserDefinedSymbolPath(null, null);

        public string? Name { get; }
        private readonly UserDefinedSymbolPath? m_parent;

        private UserDefinedSymbolPath(string? name, UserDefinedSymbolPath? parent)
        {
            Name = name;
            m_parent = parent;
        }

        public UserDefinedSymbolPath Append(string name) => new UserDefinedSymbolPath(name, this);

        public IEnumerator<string> GetEnumerator()
        {
            var path = this;
            while (path != Null)
            {
                yield return path.Name!;
                path = path.m_parent!;
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public override string ToString() => this.Reverse().StringJoin("->");
    }
}
