/*
 * Holds the global IServiceProvider; Init replaces it, and Instance stays null until Init runs.
 */
namespace Melnotro.Edp.PartSearch.Engine.Interfaces
{
    public static class ServiceFactory
    {
        public static IServiceProvider Instance { get; private set; }

        public static void Init(IServiceProvider serviceProvider)
        {
            Instance = serviceProvider;
        }
    }
}
