namespace Melnotro.BOM
{
    /// <summary> Interface for classes that can export their contents into another class. </summary>
    public interface IExportable<T> where T : class
    {
        /// <summary> Assign content of this object to another one. </summary>
        /// <param name="destination"> object to assign to </param>
        void ExportTo(T destination);
    }
}
