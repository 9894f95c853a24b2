/*
 * Loads and saves drawing documents stored as zip archives. Loading first reads core.json to check
 * the document version, and only then hands the archive to the injected loader. Loading from a
 * path also records the file name and picks the document kind from the extension. Failures inside
 * the archive-reading step are rethrown as InformationMessageException; the version message text
 * is kept when the file is too new. Saving opens the stream as a zip archive in create mode and
 * hands it to the injected saver.
 */
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.Interfaces.Data;
using Melnotro.Designer.SdDrawing.Implementation.UI;
using Melnotro.Designer.SystemDesign.Services.Serialization.V1;
using Newtonsoft.Json;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers;

namespace Melnotro.Designer.SystemDesign.Services.Serialization
{
    [Export(typeof(IDataSerializationService))]
    public class DataSerializationService : IDataSerializationService
    {
        private readonly IDrawingDocumentLoader drawingDocumentLoader;
        private readonly IDrawingDocumentSaver drawingDocumentSaver;

        [ImportingConstructor]
        public DataSerializationService([Import] IDrawingDocumentLoader documentLoader, [Import] IDrawingDocumentSaver documentSaver)
        {
            // Both collaborators are checked here, because every load and save goes through them.
            Contract.Requires<NullReferenceException>(documentLoader != null);
            Contract.Requires<NullReferenceException>(documentSaver != null);

            this.drawingDocumentLoader = documentLoader;
            this.drawingDocumentSaver = documentSaver;
        }

        /// <summary>
        /// Both sides are upper-cased, so the match ignores case: ".mbsdoc" and ".MbsDoc" both give
        /// RegularDocument. Any other extension throws a plain Exception.
        /// </summary>
        private static DrawingDocumentKind DrawingDocumentKindFromExt(string ext)
        {
            var upper = ext.ToUpper();
            if (upper == ".MBSDOC".ToUpper())
            {
                    return DrawingDocumentKind.RegularDocument;
            }

            if (upper == ".MBSDTDOT".ToUpper())
            {
                return DrawingDocumentKind.DocumentTemplate;
            }

            if (upper == ".MbsDft".ToUpper())
            {
                return DrawingDocumentKind.Defaults;
            }

            throw new Exception();
        }

        public DrawingDocument LoadDocument(string fileName)
        {
            DrawingDocument document;
            // The file is read and closed before the name and kind are set. An unknown extension
            // throws only after the whole document has loaded, and that exception is not wrapped.
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                document = LoadDocument(stream);
            }

            document.FileName = fileName;
            document.DocumentKind = DrawingDocumentKindFromExt(Path.GetExtension(fileName));

            return document;
        }

        public DrawingDocument LoadDocument(Stream stream)
        {
            try
            {
                // This ZipArchive constructor does not leave the stream open, so disposing the
                // archive also closes the caller's stream.
                using (ZipArchive archive = new ZipArchive(stream, ZipArchiveMode.Read))
                {
                    // The version is checked before the document is built, so a file that is too
                    // new fails with the version message rather than a mapping error.
                    CheckIsFileSupported(archive);
                    return LoadDocumentImpl(archive);
                }
            }
            catch (VersionUnsupportedException ex)
            {
                // This catch comes before the general one, so the specific version text reaches
                // the user. An exception thrown from a catch block is not caught by the catch
                // blocks beside it.
                throw new InformationMessageException(ex.Message, ex);
            }
            catch (Exception ex)
            {
                // Covers everything else, including a missing core.json and JSON or mapping
                // errors.
                throw new InformationMessageException("Unable to load drawing document - data is invalid.", ex);
            }
        }

        public void SaveDocument(DrawingDocument document, Stream stream)
        {
            // In create mode the archive's contents are only complete once it is disposed at the
            // end of this block, which also closes the stream.
            using (ZipArchive archive = new ZipArchive(stream, ZipArchiveMode.Create))
            {
                drawingDocumentSaver.Save(archive, document);
            }
        }

        
        public void SaveDocument(GraphicalObjects.Implementation.Document.DrawingDocument document, string path)
        {
            // FileMode.Create replaces any existing file at that path.
            using (var stream = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                SaveDocument(document,stream);
            }
        }

        private void CheckIsFileSupported(ZipArchive archive)
        {
            int version = GetDocumentVersion(archive);
            // The highest supported version is 1; for example, version 2 throws, while 1 or lower
            // passes.
            if (version > 1)
            {
                throw new VersionUnsupportedException("This file was created with a newer version of SystemDesign. Please update your installation of SystemDesign to open this file." +
                    $" Unsupported document version: {version}. Maximum supported version is: {1}");
            }
        }

        private int GetDocumentVersion(ZipArchive archive)
        {
            // Entry.Name is the file name without its folder, so the first core.json in any folder
            // matches.
            ZipArchiveEntry coreEntry = archive.Entries.FirstOrDefault(e => e.Name == "core.json");
            if (coreEntry == null)
            {
                throw new NotSupportedException();
            }

            using (Stream stream = coreEntry.Open())
            using (StreamReader reader = new StreamReader(stream))
            {
                // Uses the default JsonConvert settings, unlike the document loader, which passes
                // its own settings.
                var coreData = JsonConvert.DeserializeObject<CoreData>(reader.ReadToEnd());
                return coreData.Version;
            }
        }

        private DrawingDocument LoadDocumentImpl(ZipArchive archive)
        {
            return drawingDocumentLoader.LoadDocument(archive);
        }


    }
}
