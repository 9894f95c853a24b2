/*
 * Builds a DrawingDocument from a zip archive.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using System.IO.Compression;

namespace Melnotro.Designer.SystemDesign.Services.Serialization
{
    public interface IDrawingDocumentLoader
    {
        DrawingDocument LoadDocument(ZipArchive archive);
    }
}
