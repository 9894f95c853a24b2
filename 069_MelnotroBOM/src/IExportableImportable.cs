namespace Melnotro.BOM
{
    /// <summary>
    /// An object that can both export itself to and import itself from <typeparamref name="T"/>.
    /// </summary>
    public interface IExportableImportable<T> : IExportable<T>, IImportable<T> where T : class
    {
    }
}
