namespace Melnotro.Dxp.Interfaces
{
    /// <summary>
    /// Size of the document/project icons in the system document-images folder.
    /// </summary>
    public enum ImageSize
    {
        _16X16,
        _32X32,
    }

    /// <summary>
    /// Resolves the icon file shown for a project file or a document kind.
    /// </summary>
    public interface IImageService
    {
        string GetIconPathFromProjectFileName(string fileName, ImageSize size, bool isManagedProj, bool isActiveConnection);
        string GetIconPathFromDocumentKind(string documentKind, ImageSize size);
    }
}
