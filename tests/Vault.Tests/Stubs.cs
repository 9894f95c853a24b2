using System;
using System.Linq;
using Sch.Tests;

namespace Vault.Tests
{
    /// <summary>Host interfaces for the tests: the answers given by member name, the type's default otherwise.</summary>
    internal static class Stubs
    {
        internal static T Stub<T>(params (string, Func<object[], object>)[] answers) where T : class
            => Defaults<T>.Create(answers.ToDictionary(a => a.Item1, a => a.Item2));

        internal static IInterfaceList List(params object[] items)
            => Stub<IInterfaceList>(("GetCount", a => items.Length), ("Get", a => items[(int)a[0]]));
    }
}
