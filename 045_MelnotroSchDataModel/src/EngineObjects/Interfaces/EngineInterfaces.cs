namespace Melnotro.Sch.DataModel.EngineObjects.Interfaces
{
    /// <summary>
    /// An engine object that holds child objects.
    /// </summary>
    public interface IContainer
    {
    }

    /// <summary>
    /// An engine object with a unique id.
    /// </summary>
    public interface IIdentifiedObject
    {
        string GetState_UniqueId();
    }

    /// <summary>
    /// A list of strings.
    /// </summary>
    public interface IStringList
    {
        int Add(string s);
        void Clear();
        int Count();
    }
}
