/*
 * Pairs a value with a caller-supplied cleanup action, so it can sit in a using block, runs that
 * action on Dispose and still converts implicitly to the wrapped value.
 */
using System;

namespace Melnotro.Vcs.Git.Extensions
{
    internal class Disposable<T> : IDisposable
    {
        public T Member { get; }
        private readonly Action<T> dispose;

        public Disposable(T member, Action<T> dispose)
        {
            Member = member;
            this.dispose = dispose;
        }


        public static implicit operator T(Disposable<T> repDisposable) => repDisposable.Member;

        public void Dispose() => dispose(Member);
    }
}
