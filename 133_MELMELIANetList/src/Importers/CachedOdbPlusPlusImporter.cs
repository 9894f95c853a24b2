using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    /// <summary>
    /// Reads a cached XML copy of an ODB++ package. Outside a pack file, the cache is first rebuilt
    /// if any source file is newer.
    /// </summary>
    public class CachedOdbPlusPlusImporter : XmlNetListImporter
    {
        public override string FormatDescription
        {
            get { return "ODB++"; }
        }

        public override string SourcePath
        {
            get
            {
                return Attributes
                    .Where(a => a.Name == "Source")
                    .Select(a => a.Value)
                    .FirstOrDefault();
            }
        }

        public override void Parse(IIoContext ioContext, string cachedFileName, NCBoard board)
        {
            try
            {
                // Inside a pack file the cache is read as stored, with no source comparison.
                if (!(ioContext.Root is PackFileIoContext))
                    IoHelpers.WrapIoExceptions(() => CheckSource(ioContext, cachedFileName, board));

                base.Parse(ioContext, cachedFileName, board);
            }
            catch (XmlException ex)
            {
                throw new ParseException(ex.Message, ex);
            }
            catch (IOException ex)
            {
                throw new ParseException(ex.Message, ex);
            }
        }


        private void CheckSource(IIoContext ioContext, string cachedFileName, NCBoard board)
        {
            var attributes = GetAttributesFromFile(ioContext, cachedFileName);

            var sourceText =
                attributes
                    .Where(a => a.Name == "Source")
                    .Select(a => a.Value)
                    .FirstOrDefault();

            if (sourceText == null)
                throw new ParseException("Source not specified");

            // The Source may be relative to the cached .xjnl: regardless, IIoContext operates on
            // IO subsystem paths (i.e. may be relative to the RootIoContext) so our first step
            // is to work out the path in terms of that context.
            string fullPathToCached = ioContext.GetFullPath(cachedFileName);

            // Create a temporary IO context, rooted at the cached file's folder, for the
            // purpose of finding the ODB++ source.
            var tempIoContext = new BaseIoContext(Path.GetDirectoryName(fullPathToCached));
            string sourcePath = tempIoContext.GetFullPath(sourceText);

            // Check that ODB++ directory exists
            if (!File.Exists(sourcePath) && !Directory.Exists(sourcePath))
            {
                // A missing source is only a warning. The existing cache is still parsed.
                CreateProjectWarning(FormattableStringFactory.Create(
                    "Board {0}: The source ODB++ file '{1}' was not found",
                    board.Name,
                    sourceText));
                return;
            }

            // Compare files in the ODB++ directory to the cache. If any are more recent,
            // then regenerate the cache
            if (IsSourceOutOfDate(sourcePath, fullPathToCached))
                RegenerateCache(ioContext, sourcePath, fullPathToCached, sourceText);
        }

        private static bool IsSourceOutOfDate(string sourcePath, string cachedPath)
        {
            return IoHelpers.WrapIoExceptions(() =>
            {
                if (!PathUtils.IsPathValid(cachedPath))
                    throw new ArgumentException("cachedPath not valid");

                if (!PathUtils.IsPathValid(sourcePath))
                    throw new ParseException("Source not valid filename");

                // GetAttributes on the cache path throws if the cache file doesn't exist. Here
                // that surfaces as an IO error.
                if ((File.GetAttributes(cachedPath) & FileAttributes.Directory) != 0)
                    throw new ArgumentException("cachedPath is a directory");

                var lastCachedWriteTime = File.GetLastWriteTimeUtc(cachedPath);

                var attributes = File.GetAttributes(sourcePath);
                // For a source directory, all nested entries, folders included, are compared. A
                // single source file is compared on its own.
                var files = ((File.GetAttributes(sourcePath) & FileAttributes.Directory) != 0) ?
                    Directory.EnumerateFileSystemEntries(sourcePath, "*", SearchOption.AllDirectories) :
                    Enumerable.Repeat(sourcePath, 1);

                // Comparison uses UTC write times, so time-zone changes don't trigger a rebuild. A
                // tie counts as up to date.
                return files.Any(f => File.GetLastWriteTimeUtc(f) > lastCachedWriteTime);
            });
        }

        private static void RegenerateCache(IIoContext ioContext, string odbPath, string fullPathToCached, string sourceText)
        {
            // Create a new netlist, and parse the ODB++ into it. This is used to create
            // the cached file. It needs to be an entirely new netlist because otherwise
            // the nets etc. would overwrite the existing ones.
            var circuit = new NCCircuit();
            var board = circuit.AddNewBoard("temp");
            using (var parser = NetlistFormatExtensions.CreateParser(NetListFormat.OdbPlusPlus))
            {
                parser.Parse(ioContext, odbPath, board);
                // Parts-list data is written to the cache only if the parser produced some.
                if (parser.BomData.Any())
                    board.SetBomData(parser.BomData.GetBomDetailsWithRef());
            }

            // Store the cached version
            try
            {
                IoHelpers.WrapIoExceptions(
                    () =>
                    {
                        // FileMode.Create truncates the old cache. A failed write therefore can
                        // leave a partial cache behind.
                        using (Stream cacheFile = ioContext.Open(
                            fullPathToCached,
                            FileMode.Create,
                            FileAccess.Write,
                            disposeOfRoot: true))
                        {
                            using (var writer = new StreamWriter(cacheFile))
                            {
                                var wr = new CachedOdbPlusPlusWriter(sourceText);
                                wr.Write(board, writer);
                            }
                        }
                    });
            }
            catch (IOException ex)
            {
                throw new ParseException(ex.Message, ex);
            }
        }
    }
}
