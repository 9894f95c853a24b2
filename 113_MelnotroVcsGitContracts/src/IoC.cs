using Melnotro.Vcs.Git.InversionOfControl;

namespace Melnotro.Vcs.Git.Contracts
{
    ///<summary>Used explicitly as service locator </summary>
    public static class IoC
    {
        /// <summary>
        /// A single container shared process-wide; the setter is private, so callers can resolve
        /// and register but never swap the instance.
        /// </summary>
        public static DependencyContainer Container { get; private set; } = new DependencyContainer();
    }
}
