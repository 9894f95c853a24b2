/*
 * Keeps one Autofac container in a private static instance for global lookup. SetContainer must
 * run first; until then, Resolve and ResolveOptional fail on a null container.
 */
using Autofac;

namespace Melnotro.Sch.Base.Utils
{
    public class IoCProvider
    {
        private static IoCProvider Instance { get; } = new IoCProvider();

        private IContainer Container { get; set; }

        private IoCProvider()
        {
        }

        public static ContainerBuilder GetBuilder() => new ContainerBuilder();

        public static void SetContainer(IContainer container) => Instance.Container = container;

        /// <summary>
        /// Throws when T is not registered, while ResolveOptional returns null instead.
        /// </summary>
        public static T Resolve<T>() where T : class => Instance.Container.Resolve<T>();

        public static T ResolveOptional<T>() where T : class => Instance.Container.ResolveOptional<T>();
    }
}
