namespace Melnotro.BOM
{
    /// <summary> Interface for classes that can import contents from another class. </summary>
    public interface IImportable<T> where T : class
    {
        /// <summary> Assign content of another object of the same type to this. </summary>
        /// <param name="source"> object to assign from </param>
        void ImportFrom(T source);
    }
}
