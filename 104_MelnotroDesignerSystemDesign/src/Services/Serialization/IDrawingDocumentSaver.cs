/*
 * Writes a DrawingDocument into a zip archive supplied by the caller.
 */
using System.IO.Compression;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;

namespace Melnotro.Designer.SystemDesign.Services.Serialization
{
    public interface IDrawingDocumentSaver
    {
        void Save ( ZipArchive archive, DrawingDocument document );
    }
}
