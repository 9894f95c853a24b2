using System;
using System.IO;
using System.Linq;
using System.Text;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;
using MELMELIA.XJEase.Preamble;

namespace MELMELIA.XJEase
{
    public sealed partial class XJEEngine
    {
        /// <summary>
        /// Makes the project of the project file's circuit (preamble) file on the given circuit. A project
        /// without XJEase source (an empty file, or no file when <paramref name="create"/> is set) opens as
        /// a new project; source needs the XJEase parser, whose generated tables and lexer are not in the
        /// code base, so a project with source gets that parse error at its circuit file.
        /// </summary>
        public Project CompileProject(NCCircuit circuit, bool create)
        {
            if (m_disposed)
                throw new ObjectDisposedException(nameof(XJEEngine));

            string fileName = Project.PreamblePath;
            string path = Io.GetFullPath(fileName);
            if (!create && !File.Exists(path))
                throw new FileNotFoundException($"The circuit file {path} does not exist.", path);
            ThrowIfSource(fileName, path);

            Preamble = new Project(Io, circuit, fileName) { Name = Path.GetFileNameWithoutExtension(fileName) };
            return Preamble;
        }

        /// <summary>
        /// Compiles the open project's circuit file again, and its device files when asked; as in
        /// <see cref="CompileProject"/>, source gets the parse error of the missing parser.
        /// </summary>
        public void RecompileProject(bool recompileDeviceFiles)
        {
            if (m_disposed)
                throw new ObjectDisposedException(nameof(XJEEngine));
            ThrowIfSource(Preamble);
            if (recompileDeviceFiles)
                foreach (DeviceFile deviceFile in Preamble.DeviceFiles)
                    CompileDeviceFile(deviceFile);
        }

        /// <summary>Compiles one device file; source gets the parse error of the missing parser.</summary>
        public void CompileDeviceFile(DeviceFile deviceFile)
        {
            if (m_disposed)
                throw new ObjectDisposedException(nameof(XJEEngine));
            ThrowIfSource(deviceFile);
        }

        /// <summary>
        /// Reads a device file's preamble from the given contents, or from the file where none are given. The device
        /// file grammar is not in the code base either, so a file with source gets that parse error as a hard error of
        /// the device file, as the device file parser records its errors.
        /// </summary>
        public static void ParseDeviceFilePreamble(DeviceFile deviceFile, byte[] contents)
        {
            try
            {
                if (contents == null)
                    ThrowIfSource(deviceFile);
                else if (Encoding.UTF8.GetString(contents).Trim().Length > 0)
                    throw MissingGrammar(deviceFile.FileName.ProjectFileName);
            }
            catch (ParseException e)
            {
                deviceFile.AddHardError(new Error(e.Location, $"{e.Message}"));
            }
        }

        private static void ThrowIfSource(PreambleBase file)
            => ThrowIfSource(file.FileName.ProjectFileName, file.Io.Root.GetFullPath(file.FileName.ProjectFileName));

        private static void ThrowIfSource(string fileName, string path)
        {
            if (File.Exists(path) && File.ReadAllText(path).Trim().Length > 0)
                throw MissingGrammar(fileName);
        }

        private static ParseException MissingGrammar(string fileName)
            => new ParseException(new FileLocation(fileName, 1),
                "The XJEase grammar tables are not in this build, so XJEase source cannot be parsed.");

        /// <summary>
        /// As <see cref="CompileProject"/>, then picks the named variant among those the project defines.
        /// </summary>
        public Project CompileProjectVariant(NCCircuit circuit, OpenVariantParameters variant)
        {
            Project project = CompileProject(circuit, create: false);
            if (!project.Variants.Any(v => string.Equals(v.Name, variant.VariantName, StringComparison.OrdinalIgnoreCase)))
                throw new ParseException(new FileLocation(Project.PreamblePath, 1), $"Variant '{variant.VariantName}' is not defined.");
            return project;
        }
    }
}
