// Host SDK helpers of the schematic server objects: the static call form the plug-ins use for members of the interfaces.
namespace Rt_Schematic
{
    public static class ISch_ComponentHelper
    {
        public static ISch_Designator GetState_SchDesignator(ISch_Component argComponent) => argComponent.GetState_SchDesignator();
    }

    public static class ISch_BasicContainerHelper
    {
        public static ISch_Iterator SchIterator_Create(ISch_BasicContainer argContainer) => argContainer.SchIterator_Create();

        public static void SchIterator_Destroy(ISch_BasicContainer argContainer, ref ISch_Iterator argIterator) => argContainer.SchIterator_Destroy(ref argIterator);
    }

    public static class ISch_IteratorHelper
    {
        public static void AddFilter_ObjectSet(ISch_Iterator argIterator, TObjectSet argObjectSet) => argIterator.AddFilter_ObjectSet(ref argObjectSet);

        public static ISch_BasicContainer FirstSchObject(ISch_Iterator argIterator) => argIterator.FirstSchObject();

        public static ISch_BasicContainer NextSchObject(ISch_Iterator argIterator) => argIterator.NextSchObject();
    }
}
