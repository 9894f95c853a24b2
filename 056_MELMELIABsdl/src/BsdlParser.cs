/*
 * Parses a main BSDL file, together with any package files it needs, into an NCComponent. Parse
 * starts a fresh error collection and resolves every package and the main file through BsdlSearch.
 * It feeds them to BsdlCoreParser, then validates and, when the error counts allow, builds the
 * component's boundary-scan info. Parse and IO exceptions become recorded errors, while other
 * exceptions from building leave Parse after the component's Bsdl info is cleared. BsdlSearch
 * keeps one static override of the search path, which every parser shares.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JetBrains.Annotations;
using MELMELIA.Bsdl.Parser;
using MELMELIA.Bsdl.Validation;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.Bsdl
{
    public class BsdlParser
    {
        private readonly IIoContext m_ioContext;

        public string Filename { get; }

        private List<Package> m_packages = new List<Package>(0);

        public List<Package> Packages
        {
            get { return m_packages; }
            set { m_packages = value ?? throw new ArgumentNullException(nameof(value)); }
        }

        public string Footprint { get; set; }
        public bool Strict { get; set; }
        public bool Debug { get; set; }
        public bool AlwaysReturnData { get; set; }
        public MissingPinsMode CreateMissingPins { get; set; }

        /// <summary>
        /// A relative filename is first resolved against the current directory. Filename keeps only
        /// the leaf name and the IO context is rooted at its directory, so later lookups of
        /// Filename go through that root.
        /// </summary>
        public BsdlParser(string filename)
        {
            if (!Path.IsPathRooted(filename))
            {
                filename = Path.GetFullPath(filename);
            }

            Filename = Path.GetFileName(filename);
            m_ioContext = new BaseIoContext(Path.GetDirectoryName(filename));
        }

        /// <summary>
        /// The filename is kept exactly as given and is looked up later through the search path of
        /// the supplied context.
        /// </summary>
        public BsdlParser(IIoContext ioContext, string filename)
        {
            Filename = filename;
            m_ioContext = ioContext;
        }

        public BsdlErrorOptions ErrorOptions { get; set; }
        
        /// <summary>
        /// m_errors is created only inside Parse, so these three properties can be read only after
        /// Parse has been called at least once.
        /// </summary>
        public IEnumerable<Error> Errors => m_errors.Errors;
        public IEnumerable<Warning> Warnings => m_errors.Warnings;
        public IEnumerable<string> MissingCellTypes => m_errors.MissingCellTypes;

        private ErrorCollection m_errors;

        public bool Parse([NotNull] NCComponent component)
        {
            // A new collection is made on every call, so errors and warnings from an earlier Parse
            // are dropped.
            m_errors = new ErrorCollection(Strict, component)
            {
                Options = ErrorOptions,
                DefaultLocation = new FileLocation(Filename),
            };

            try
            {
                using (var parser = new BsdlCoreParser(m_errors) {Strict = Strict})
                {
                    // Every package is parsed and added before the main file is parsed. A package
                    // that fails comes back as a result that carries an error instead of throwing.
                    foreach (var package in Packages)
                    {
                        parser.AddPackage(ParsePackageFile(package));
                    }

                    string mainPackageFilename = GetBsdlFileFullPath(Filename);
                    // GetBsdlFileFullPath throws FileNotFoundException, an IOException, when the
                    // file cannot be found, and the catch below records it as an error.
                    parser.Parse(m_ioContext.Root, mainPackageFilename);

                    PostProcess(parser.Data, component);
                }
            } catch (ParseException e)
            {
                m_errors.AddError(e.Location, e.Message);
            } catch (IOException e)
            {
                m_errors.AddError(new FileLocation(), e.Message);
            }

            // Missing cell types count as failure too. For example, zero errors plus one missing
            // cell type returns false.
            return (m_errors.Errors.Count == 0) && (m_errors.MissingCellTypes.Count == 0);
        }

        /// <summary>
        /// Always returns a result. On failure the result holds the package's own file name and a
        /// single error built from the exception.
        /// </summary>
        private PackageParseResult ParsePackageFile(Package package)
        {
            // ReSharper disable once ImplicitlyCapturedClosure
            PackageParseResult ErrorResult(FileLocation location, string message)
                => new PackageParseResult(package.FileName, new Error(location, $"{message}"));

            try
            {
                string filename = GetBsdlFileFullPath(package.FileName);
                using (var parser = new PackageParser(m_ioContext.Root, filename, Strict))
                {
                    return parser.Parse();
                }
            } catch (ParseException e)
            {
                return ErrorResult(e.Location, e.Message);
            } catch (IOException e)
            {
                return ErrorResult(new FileLocation(), e.Message);
            }
        }

        /// <summary>
        /// Returns the project-relative path of the first match found by BsdlSearch. Otherwise it
        /// throws, naming the file project-relative when the path is valid and as given when it is
        /// not.
        /// </summary>
        private string GetBsdlFileFullPath(string filename)
        {
            string MakeProjectRelativePath()
            {
                return PathUtils.IsPathValid(filename)
                    ? m_ioContext.GetPathRelativeToProject(filename)
                    : filename;
            }

            if (BsdlSearch.Search(m_ioContext, filename, out string pathUsed))
            {
                string combined = Path.Combine(pathUsed, filename);
                return m_ioContext.GetPathRelativeToProject(combined);
            }

            throw new FileNotFoundException($"{MakeProjectRelativePath()}: File not found.");
        }

        /// <summary>
        /// The validator runs on every call and fills in the cell types the builder uses. Footprint
        /// takes the selected pin map's name even when the build is skipped.
        /// </summary>
        private void PostProcess(ParsedData data, NCComponent component)
        {
            var validator = new Validator(data, m_errors, Strict, Footprint);
            validator.Validate();

            try
            {
                if (ShouldBuild())
                {
                    // Only build if we had no errors. Sometimes (for real BSDLs) we do get errors.
                    Build(data, component, validator.CellTypes);
                }

                if (data.SelectedPinMap != null)
                {
                    Footprint = data.SelectedPinMap.Name;
                }
            } catch
            {
                // Something unexpected went wrong when building, clear out the bsdl info
                component.Bsdl = ComponentBsdlInfo.Null;
                // Rethrown after clearing. A ParseException is then caught in Parse and recorded,
                // while any other exception leaves Parse.
                throw;
            }
        }

        /// <summary>
        /// In strict mode warnings count as errors. For example, Strict with 0 errors and 2
        /// warnings gives 2, so nothing is built unless AlwaysReturnData is set.
        /// </summary>
        private bool ShouldBuild()
        {
            int totalErrors = m_errors.Errors.Count;
            if (Strict)
            {
                totalErrors += m_errors.Warnings.Count;
            }

            return (totalErrors == 0) || AlwaysReturnData;
        }

        private void Build(ParsedData data, NCComponent component, CellTypeCollection cellTypes)
        {
            var builder = new Builder(Filename, data, cellTypes, component)
            {
                CreateMissingPins = CreateMissingPins,
            };
            builder.Build();

            SanityCheckPinCount(component, builder.PinsCreated);
        }

        /// <summary>
        /// pinsCreated counts only BsdlOnlyPin additions. The division is integer division: with 30
        /// pins, 12 created gives 12 &gt; 10 and 12 &lt; 30, so a warning is raised, while 30 of 30
        /// raises none.
        /// </summary>
        private void SanityCheckPinCount(NCComponent component, int pinsCreated)
        {
            // Warn if we create a bunch of dummy pins, but not all of them - if all are dummy pins probably the bsdl
            // is borked, so just go with that.
            if ((pinsCreated > component.Pins.Count / 3) && (pinsCreated < component.Pins.Count))
            {
                m_errors.AddWarning(new Warning(
                    WarningId.BsdlUnreferencedPins,
                    m_errors.DefaultLocation,
                    component.ToLink(),
                    pinsCreated));
            }
        }
    }

    public static class BsdlSearch
    {
        /// <summary>
        /// This field is static, so an override applies to every search in the process until it is
        /// restored.
        /// </summary>
        private static string m_overrideSearchPath; // null means don't override the search path

        /// <summary>
        /// Only valid paths are searched. An absolute path just has to exist, and it returns an
        /// empty pathUsed so that Path.Combine in the caller leaves the name unchanged. A relative
        /// path is tried in a pack file first and then against each SearchPath entry in order, and
        /// the first one that exists wins. When nothing matches, pathUsed is null and the result is
        /// false.
        /// </summary>
        public static bool Search(IIoContext ioContext, string filename, out string pathUsed)
        {
            if (PathUtils.IsPathValid(filename))
            {
                if (PathUtils.IsAbsolute(filename))
                {
                    if (ioContext.Access(filename, AccessMode.Exists, true))
                    {
                        pathUsed = "";
                        return true;
                    }
                }
                else
                {
                    if (ioContext.Root is PackFileIoContext packFile)
                    {
                        if (packFile.Access(filename, AccessMode.Exists, true))
                        {
                            pathUsed = ioContext.Relativise(packFile.BaseDir);
                            return true;
                        }
                    }

                    foreach (string rootFolder in SearchPath)
                    {
                        string combined = Path.Combine(rootFolder, filename);
                        if (ioContext.Access(combined, AccessMode.Exists, true))
                        {
                            pathUsed = rootFolder;
                            return true;
                        }
                    }
                }
            }

            pathUsed = null;
            return false;
        }

        /// <summary>
        /// The first entry is empty, which makes the name be tried as it stands relative to the IO
        /// context. The second is the override when one is set, otherwise the shared-documents BSDL
        /// folder.
        /// </summary>
        public static IEnumerable<string> SearchPath
        {
            get
            {
                yield return "";

                if (m_overrideSearchPath != null)
                {
                    yield return m_overrideSearchPath;
                }
                else
                {
                    yield return Path.Combine(SystemFolders.SharedDocs, "BSDL");
                }
            }
        }

        /// <summary>
        /// Disposing the result puts back the value that was current when this was called. Nested
        /// overrides therefore have to be disposed in reverse order to end at the right path.
        /// </summary>
        public static IDisposable OverrideSearchPath(string newPath)
        {
            string oldPath = m_overrideSearchPath;
            m_overrideSearchPath = newPath;

            return new ActionDisposable(() => { m_overrideSearchPath = oldPath; });
        }
    }
}
