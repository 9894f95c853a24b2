/*
 * Reads and writes PinInfoDocument files as zip archives that hold two JSON entries: core.json
 * with the format version and save time, and data.json with the document graph. Loading opens the
 * file and checks the version in core.json first. It then deserializes data.json into
 * PinInfoDocumentData and converts that to a live document, rethrowing every failure as
 * InformationMessageException so callers only have to catch one type. Saving goes the other way,
 * writing core.json first and data.json second, using the JSON settings from
 * SerializationDefaults.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using FPGA.PinMapper.Infrastructure;
using FPGA.PinMapper.PinInfoDataStorage;
using FPGA.PinMapper.Serialization.Binders;
using FPGA.PinMapper.Serialization.V1;
using Newtonsoft.Json;

namespace FPGA.PinMapper.Serialization
{
    public class PinInfoDocumentSerializator
    {
        public PinInfoDocumentSerializator()
        {
        }

        public PinInfoDocument LoadDocument(string fileName)
        {
            // The stream is disposed when the inner overload returns or throws, which also
            // releases the file handle after a load error.
            using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                return LoadDocument(stream);
        }

        private int GetDocumentVersion(ZipArchive archive)
        {
            // Entries are matched by Name rather than FullName, so the first core.json in any
            // folder of the archive is taken. A missing core entry raises NotSupportedException,
            // which the caller turns into the generic loading error.
            var core = archive.Entries.FirstOrDefault(e => e.Name == SerializationDefaults.FileSystem.CoreFileName);
            if (core == null)
                throw new NotSupportedException();

            using (var stream = core.Open())
            using (var reader = new StreamReader(stream))
            {
                // This uses default Json.NET settings rather than the shared ones, since only the
                // version number is needed here.
                var coreData = JsonConvert.DeserializeObject<CoreData>(reader.ReadToEnd());
                return coreData.Version;
            }
        }

        private void CheckIsFileSupported(ZipArchive archive)
        {
            var version = GetDocumentVersion(archive);
            // Example: a file with version 2 while CurrentVersion is 1 is rejected, and the
            // message includes both numbers; versions equal to or below CurrentVersion pass.
            if (version > SerializationDefaults.CurrentVersion)
                throw new VersionUnsupportedException(
                    "This file was created with a newer version of PinMapper.\nPlease update your installation of PinMapper to open this file.\n" +
                    $" Unsupported document version: {version}. Maximum supported version is: {SerializationDefaults.CurrentVersion}.");
        }

        private PinInfoDocument LoadDocument(Stream stream)
        {
            try
            {
                using (var archive = new ZipArchive(stream, ZipArchiveMode.Read))
                {
                    // The version check runs before data.json is parsed, so a newer file is
                    // rejected with the specific message instead of failing later inside
                    // deserialization.
                    CheckIsFileSupported(archive);
                    return LoadDocument(archive);
                }
            }
            catch (VersionUnsupportedException e)
            {
                // This keeps the version-specific text as the user-facing message. Any other
                // exception, such as bad zip data, a missing core entry or JSON errors, falls to
                // the generic message below, with the cause kept as the inner exception.
                throw new InformationMessageException(e.Message, e);
            }
            catch (Exception e)
            {
                throw new InformationMessageException(SerializationDefaults.LoadingErrorMessage, e);
            }
        }

        private PinInfoDocument LoadDocument(ZipArchive archive)
        {
            Contract.Requires<NullReferenceException>(archive != null);
            this.DeserializeData<CoreData>(archive, SerializationDefaults.FileSystem.CoreFileName);
            return DeserializeDocument(archive, SerializationDefaults.FileSystem.DataFileName);
        }
        private PinInfoDocument DeserializeDocument(ZipArchive archive, string fileName)
        {
            var documentData = DeserializeData<PinInfoDocumentData>(archive, fileName);
            // When data.json is absent or deserializes to null, the load yields null rather than
            // throwing, and the server document's FileLoad then reports failure.
            return documentData?.ToObject();
        }

        private TDestination DeserializeData<TDestination>(ZipArchive archive, string fileName)
            where TDestination : class
        {
            var dataFile = archive.Entries.FirstOrDefault(e => e.Name == fileName);
            // A missing entry gives null, since TDestination is constrained to a class.
            if (dataFile == null)
                return default(TDestination);

            using (var stream = dataFile.Open())
            using (var reader = new StreamReader(stream))
            {
                // Uses the reading settings, which add IgnoreUnknownTypeConverter on top of the
                // shared binder and type-name handling.
                return JsonConvert.DeserializeObject<TDestination>(reader.ReadToEnd(), SerializationDefaults.GetSerializerSettings(true));
            }
        }

        public bool SaveDocument(PinInfoDocument document, string fileName)
        {
            // FileMode.Create truncates an existing file, so its previous contents are replaced as
            // soon as saving starts.
            using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                return SaveDocument(document, stream);
        }

        private bool SaveDocument(PinInfoDocument document, Stream stream)
        {
            // Disposing a Create-mode ZipArchive writes the zip central directory, so the file is
            // a complete archive only once this using block ends.
            using (var archive = new ZipArchive(stream, ZipArchiveMode.Create))
                return SaveDocument(document, archive);
        }

        private bool SaveDocument(PinInfoDocument document, ZipArchive archive)
        {
            Contract.Requires<NullReferenceException>(document != null);
            Contract.Requires<NullReferenceException>(archive != null);

            SerializeCore(archive, SerializationDefaults.FileSystem.CoreFileName);
            SerializeDocument(document, archive, SerializationDefaults.FileSystem.DataFileName);
            // Returns true whenever both entries are written; failures surface as exceptions
            // rather than as false.
            return true;
        }

        private void SerializeCore(ZipArchive archive, string fileName)
        {
            // Every save stamps the current UTC time and records CurrentVersion, whatever version
            // the document was loaded from.
            var data = new CoreData
            {
                Version = SerializationDefaults.CurrentVersion,
                Modified = DateTime.UtcNow
            };

            this.SerializeData(data, archive, fileName);
        }

        private void SerializeDocument(PinInfoDocument document, ZipArchive archive, string fileName)
        {
            var data = PinInfoDocumentData.FromObject(document);
            Contract.Requires<NullReferenceException>(data != null);

            this.SerializeData(data, archive, fileName);
        }
        private void SerializeData<TDestination>(TDestination data, 
            ZipArchive archive, 
            string fileName)
        {
            // CreateEntry does not replace an entry of the same name, and loading reads only the
            // first match, so each name is written once per archive.
            var dataFile = archive.CreateEntry(fileName);
            using (var stream = dataFile.Open())
            using (var writer = new StreamWriter(stream))
                writer.Write(JsonConvert.SerializeObject(data, Formatting.Indented, SerializationDefaults.GetSerializerSettings(false)));
        }
    }
}
