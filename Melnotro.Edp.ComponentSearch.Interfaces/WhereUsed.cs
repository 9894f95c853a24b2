using System;
using System.Threading.Tasks;

namespace Melnotro.Edp.ComponentSearch.Interfaces.WhereUsed
{
    public enum WhereUsedContentType
    {
        SchematicComponent,
        PcbComponent,
        Project,
    }

    /// <summary>
    /// An item (project, component) that uses a component.
    /// </summary>
    public interface IWhereUsedData
    {
        string Name { get; }

        DateTime ReleaseDate { get; }

        int TimesUsed { get; }

        WhereUsedContentType ContentType { get; }

        bool IsItemSoftDeleted { get; set; }

        Task<IWhereUsedPreview> GetWhereUsedPreviewAsync();

        void NavigateToRevision();
    }

    /// <summary>
    /// A preview image of a using item: by download address or as data.
    /// </summary>
    public interface IWhereUsedPreview
    {
        string Url { get; }

        bool Success { get; }

        string ErrorMessage { get; }

        byte[] Data { get; }
    }
}
