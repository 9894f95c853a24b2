/*
 * Holds one process-wide service instance: Instance stays null until Init runs, and each later
 * Init replaces it.
 */
namespace Melnotro.GenericComponents.Contracts
{
    public static class GenericComponentsServiceEntry
    {
        public static IGenericComponentsService Instance { get; private set; }

        public static void Init(IGenericComponentsService instance)
        {
            Instance = instance;
        }
    }
}
