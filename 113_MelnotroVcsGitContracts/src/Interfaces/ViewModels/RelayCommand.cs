/*
 * Generic class that keeps the Func<object, object> given to its constructor.
 */
using System;

namespace Melnotro.Vcs.Git.Contracts.Interfaces.ViewModels
{
    internal class RelayCommand<T>
    {
        private Func<object, object> p;

        public RelayCommand(Func<object, object> p)
        {
            this.p = p;
        }
    }
}
