// Host interfaces through which the schematic server creates the managed schematic engine's objects.
namespace RT_SchDataModel
{
    public interface ISchDataModelFactory
    {
        ISchDataModel CreateDataModel();

        IObjectsFactory CreateObjectFactory();

        object CreateHotSpotArrayFactory();

        object CreateFeatureTracker();
    }
}

namespace RT_Workspace
{
    /// <summary>A project of the host's design data model, as a compiler keeps it.</summary>
    public interface IDDMProject
    {
    }
}

namespace RT_SchDataModel
{
    /// <summary>Event codes the data model sends to document event handlers.</summary>
    public static class SchDataModelEventType
    {
        public const int SCHDAE_AFTER_IMPORT_DOCUMENT = SchDataEvent.EVT_E_AfterImportDocument;
    }
}
