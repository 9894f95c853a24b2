/*
 * Represents one project file as a name, an optional directory path, a file type and an optional
 * IO context, and derives from them a canonical ProjectFileName that drives Key, equality,
 * ordering and hashing. Every constructor, property setter and Update call ends in
 * SetProjectFileName, so ProjectFileName follows the other fields, while the validity flag is
 * cached and cleared when the name or path change. A file can be written as a "(name,path,Type)"
 * string and read back with Parse, translated into another context, or made relative to an
 * absolute path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using MELMELIA.Collections;
using MELMELIA.IO;

namespace MELMELIA.Common
{
    /// <summary>
    /// Object containing MELMELIA file
    /// </summary>
    [XmlType("MelmeliaFile")]
    public class MelmeliaFile : IHasKey, ICloneable, IComparable<MelmeliaFile>, IEquatable<MelmeliaFile>
    {
        #region private data
        /// <summary>
        /// Raw name as given; only Update canonicalises it before storing, and ToString returns it
        /// unchanged.
        /// </summary>
        private string m_filename;
        private string m_filePath;
        /// <summary>
        /// Optional; when set, SetProjectFileName rewrites ProjectFileName relative to this context
        /// and GetAbsolutePath resolves through it.
        /// </summary>
        private BaseIoContext m_projectIoContext;
        /// <summary>
        /// Cached result of IsValid, where null means not computed yet. The FileName and FilePath
        /// setters and Update reset it; a context change does not, because validity never looks at
        /// the context.
        /// </summary>
        private bool? m_isValid;

        #endregion // private data
        #region public properties

        /// <summary>
        /// The name of the file, without any '/'s.
        /// </summary>
        [XmlAttribute]
        public string FileName
        {
            get { return m_filename; }
            set
            {
                m_isValid = null;

                m_filename = value;

                // Recomputing here keeps ProjectFileName, and with it Key, Equals and GetHashCode,
                // in step with the new name, so the hash of a file already held in a hashed
                // collection may change.
                SetProjectFileName();
            }
        }

        /// <summary>
        /// The name of the path to the file, relative to the project.
        /// </summary>
        [XmlIgnore]
        public string ProjectFileName
        {
            get;
            private set;
        }

        /// <summary>
        /// Context to use when resolving FilePath to ProjectFilePath.
        /// </summary>
        [XmlIgnore]
        public BaseIoContext ProjectIoContext
        {
            get
            {
                return m_projectIoContext;
            }
            set
            {
                m_projectIoContext = value;
                SetProjectFileName();
            }
        }

        /// <summary>
        /// The type of file this is, so when we want to load it we known how
        /// to load it.
        /// </summary>
        public MelmeliaFileType Type
        {
            get;
            set;
        }

        /// <summary>
        /// The name of the path to the file.
        /// </summary>
        [XmlAttribute]
        public string FilePath
        {
            get { return m_filePath; }
            set
            {
                m_isValid = null;

                m_filePath = value;
                SetProjectFileName();
            }
        }

        /// <summary>
        /// Tells you if the file is valid.
        /// </summary>
        [XmlIgnore]
        public bool IsValid
        {
            get
            {
                // Computed once per change: a null or invalid name makes the file invalid, while a
                // null path is accepted and only a non-null path is checked.
                if (!m_isValid.HasValue)
                {
                    m_isValid = true;

                    if ((m_filename == null)
                        || (!PathUtils.IsFileNameValid(m_filename)))
                    {
                        m_isValid = false;
                    }

                    if (m_filePath != null)
                    {
                        if (!PathUtils.IsDirectoryNameValid(m_filePath))
                        {
                            m_isValid = false;
                        }
                    }
                }

                return m_isValid.Value;
            }
        }

        #endregion // public properties
        #region constructors

        /// <summary>
        /// Delegates with an empty path, which SetProjectFileName turns into null when the name is
        /// valid, so FilePath then reads back as null.
        /// </summary>
        public MelmeliaFile(string filename, MelmeliaFileType type, BaseIoContext context)
            : this(filename, "", type, context)
        {
        }

        /// <summary>A file of a root context (a folder or a pack file); only a folder context is kept.</summary>
        public MelmeliaFile(string filename, MelmeliaFileType type, RootIoContext context)
            : this(filename, "", type, ((IIoContext)context)?.BaseContext)
        {
        }

        /// <summary>
        /// The root context is viewed through IIoContext and only its BaseContext is kept; a null
        /// context gives a null BaseContext through the null-conditional.
        /// </summary>
        public MelmeliaFile(string filename, string path, MelmeliaFileType type, RootIoContext context)
            : this(filename, path, type, ((IIoContext)context)?.BaseContext)
        {
        }

        public MelmeliaFile(string filename, string path, MelmeliaFileType type, BaseIoContext context)
        {
            m_filename = filename;
            m_filePath = path;
            Type = type;

            m_projectIoContext = context;
            SetProjectFileName();
        }



        /// <summary>
        /// Leaves the context null, so ProjectFileName is just the canonical name or path plus
        /// name; used by GetEmptyFile and by Clone of a file with no context.
        /// </summary>
        private MelmeliaFile(string filename, string path, MelmeliaFileType type)
        {
            m_filename = filename;
            m_filePath = path;
            Type = type;

            SetProjectFileName();
        }

        #endregion // constructors
        #region public methods

        public static MelmeliaFile GetEmptyFile(MelmeliaFileType type)
        {
            return new MelmeliaFile("", "", type);
        }

        /// <summary>
        /// Conversion Operator 
        /// </summary>
        public static implicit operator string(MelmeliaFile file)
        {
            // A null file converts to a null string rather than throwing.
            return file == null ? null : file.FileName;
        }

        /// <summary>
        /// With a valid name and an empty or valid path, an empty path is first normalised to null;
        /// an absolute name or a null path then gives the canonical name alone, otherwise path and
        /// name are joined, e.g. name a.txt with path dir becomes Canonicalise of dir joined with
        /// a.txt. With an invalid name or path the path is ignored and only the canonical name is
        /// used. A null name is never canonicalised.
        /// </summary>
        private void SetProjectFileName()
        {
            if (PathUtils.IsFileNameValid(m_filename)
                && ((string.IsNullOrEmpty(m_filePath))
                    || (PathUtils.IsDirectoryNameValid(m_filePath))))
            {
                if (m_filePath == "")
                {
                    m_filePath = null;
                }

                if (m_filename != null)
                {
                    if (PathUtils.IsAbsolute(m_filename) || (m_filePath == null))
                    {
                        ProjectFileName = PathUtils.Canonicalise(m_filename);
                    }
                    else
                    {
                        ProjectFileName = PathUtils.Canonicalise(Path.Combine(m_filePath, m_filename));
                    }
                }

                // Going through GetFullPath and back through Relativise makes ProjectFileName
                // relative to the context whether the name was given absolute or relative.
                if (m_projectIoContext != null)
                    ProjectFileName = m_projectIoContext.Relativise(m_projectIoContext.GetFullPath(ProjectFileName));
            }
            else if (m_filename != null)
            {
                ProjectFileName = PathUtils.Canonicalise(m_filename);
            }
        }

        #endregion // public methods
        #region IComparable and Hashing implementations

        /// <summary>
        /// Upper-cased so keys ignore case; e.g. DIR/A.TXT and dir/a.txt give the same key.
        /// </summary>
        public string Key => ProjectFileName.ToUpperInvariant();

        public override bool Equals(object obj) => Equals(obj as MelmeliaFile);

        public bool Equals(MelmeliaFile other)
        {
            if (other == null)
                return false;

            // Only ProjectFileName is compared, so two files are equal when their combined paths
            // match, even if Type differs or the path is split differently between name and
            // directory.
            return PathUtils.PathsEqual(ProjectFileName, other.ProjectFileName);
        }

        public int CompareTo(MelmeliaFile other)
        {
            // Orders by ProjectFileName through PathUtils, on the same basis as Equals.
            return PathUtils.ComparePaths(ProjectFileName, other.ProjectFileName);
        }

        public static bool Equals(MelmeliaFile x, MelmeliaFile y)
        {
            // Two nulls count as equal, one null as unequal.
            if (x == null && y == null)
                return true;
            if (x == null || y == null)
                return false;
            return x.Equals(y);
        }

        public override int GetHashCode()
        {
            // Lower-cased before hashing so the hash ignores case as Key does; like Equals it uses
            // only ProjectFileName.
            return ProjectFileName.ToLowerInvariant().GetHashCode();
        }

        #endregion // IComparable and Hashing implementations
        #region Overridden ToString

        /// <summary>
        /// Display the filename of the file if present, for XML serialisation and backwards compatibility
        /// </summary>
        public override string ToString()
        {
            return m_filename;
        }

        #endregion // Overridden ToString
        #region Update methods

        /// <summary>
        /// Update all my members
        /// </summary>
        /// <param name="path">The new path of the file</param>
        public void Update(string filename, string path, BaseIoContext ioc)
        {
            // Unlike the FileName setter, this canonicalises the name, and it replaces name, path
            // and context before SetProjectFileName runs once with all the new values.
            m_isValid = null;
            m_filename = PathUtils.Canonicalise(filename);
            m_filePath = path;

            m_projectIoContext = ioc;
            SetProjectFileName();
        }

        /// <summary>
        /// Update all my members
        /// </summary>
        /// <param name="filename">The new name of the file</param>
        public void Update(string filename, BaseIoContext ioc)
        {
            // The empty path becomes null in SetProjectFileName when the name is valid, so only
            // the name and the context decide ProjectFileName.
            Update(filename, "", ioc);
        }

        /// <summary>The context the file name is relative to (the same as <see cref="ProjectIoContext"/>).</summary>
        [XmlIgnore]
        public BaseIoContext IoContext => m_projectIoContext;

        /// <summary>The same file, named relative to another context.</summary>
        public MelmeliaFile TranslateTo(IIoContext context)
        {
            // Goes through the absolute path so the result names the same file relative to the
            // target context, keeping Type; the new object is built by that context's CreateFile.
            return context.CreateFile(context.Relativise(GetAbsolutePath()), Type);
        }

        public string GetAbsolutePath()
        {
            // Without a context, or when GetFullPath yields null, ProjectFileName itself is
            // returned, which may still be relative.
            return m_projectIoContext?.GetFullPath(ProjectFileName) ?? ProjectFileName;
        }

        public string MakeRelativeTo(MelmeliaFile other)
        {
            return MakeRelativeTo(other.GetAbsolutePath());
        }

        public string MakeRelativeTo(string otherPath)
        {
            // The base must be absolute; otherwise an ArgumentException is thrown before any path
            // work.
            if (!PathUtils.IsAbsolute(otherPath))
            {
                throw new ArgumentException("Cannot make a path relative to a relative path", nameof(otherPath));
            }

            string absPath = GetAbsolutePath();
            // Gives this file's path as seen from otherPath, after this file's side has been made
            // absolute through GetAbsolutePath.
            return PathUtils.MakeRelative(otherPath, absPath);
        }

        #endregion
        #region Parse methods

        /// <summary>
        /// Writes "(name,path,Type)" and quotes any part that contains a space or comma. For example, "my
        /// a.txt" in "dir" of type X becomes ("my a.txt",dir,X). Parse reads this format back.
        /// </summary>
        public string ParsableString
        {
            get
            {
                string parsableFileName = "";
                string parsableFilePath = "";

                // A null name or path is written as an empty field, so Parse reads it back as an
                // empty string, not null.
                if (m_filename != null)
                {
                    if (m_filename.Contains(" ") || m_filename.Contains(","))
                    {
                        parsableFileName = string.Format("\"{0}\"", m_filename);
                    }
                    else
                    {
                        parsableFileName = m_filename;
                    }
                }

                if (m_filePath != null)
                {
                    if (m_filePath.Contains(" ") || m_filePath.Contains(","))
                    {
                        parsableFilePath = string.Format("\"{0}\"", m_filePath);
                    }
                    else
                    {
                        parsableFilePath = m_filePath;
                    }
                }

                return string.Format("({0},{1},{2})", parsableFileName, parsableFilePath, Type.ToString());
            }
        }

        public static MelmeliaFile Parse(string argString, BaseIoContext context)
        {
            List<string> args = new List<string>();
            StringBuilder currentToken = new StringBuilder();
            bool inQuote = false;

            // The string must be wrapped in one pair of parentheses, and the loop walks only the
            // characters between them.
            if ((argString[0] != '(') || (argString[argString.Length - 1] != ')'))
            {
                throw new ArgumentException(string.Format("Cannot convert \"{0}\" into an MelmeliaFile.", argString));
            }

            for (int i = 1; i < argString.Length - 1; ++i)
            {
                char nextChar = argString[i];

                // Inside quotes a comma is kept as text; the closing quote is appended too, so the
                // token keeps both quotes for AddArgument to strip.
                if (inQuote)
                {
                    if (nextChar == '"')
                    {
                        inQuote = false;
                        currentToken.Append('"');
                    }
                    else
                    {
                        currentToken.Append(nextChar);
                    }
                }
                else
                {
                    if (nextChar == ',')
                    {
                        // A comma with nothing gathered since the last separator adds an empty
                        // string, so an empty field such as the middle one in (a.txt,,X) still
                        // counts toward the three arguments.
                        if (currentToken.Length > 0)
                        {
                            AddArgument(args, currentToken.Take());
                        }
                        else
                        {
                            AddArgument(args, string.Empty);
                        }
                    }
                    else
                    {
                        if (nextChar == '"')
                        {
                            inQuote = true;
                        }
                        currentToken.Append(nextChar);
                    }
                }
            }

            // The last field has no comma after it, so it is added here; an empty last field adds
            // nothing and the count check below then fails.
            if (currentToken.Length > 0)
            {
                AddArgument(args, currentToken.ToString());
            }

            // Name, path and type are all required; an unquoted comma inside a field gives too
            // many arguments.
            if (args.Count != 3)
            {
                throw new ArgumentException(string.Format("Cannot convert \"{0}\" into an MelmeliaFile.", argString));
            }

            MelmeliaFileType newFileType;
            // Throws ArgumentException if the type name is not a MelmeliaFileType member. The match
            // is case-sensitive.
            newFileType = (MelmeliaFileType)Enum.Parse(typeof(MelmeliaFileType), args[2]);

            // The strings go through the public constructor, so an empty path becomes null and
            // ProjectFileName is resolved against the given context.
            return new MelmeliaFile(args[0], args[1], newFileType, context);
        }

        /// <summary>
        /// Removes one pair of surrounding quotes and trims; a backslash stays as it is, as
        /// ParsableString writes it.
        /// </summary>
        private static void AddArgument(List<string> args, string arg)
        {
            // Quotes are stripped only when both ends carry one, e.g. a quoted my a.txt becomes my
            // a.txt; a lone quote stays.
            if ((arg.Length >= 2) && (arg[0] == '"') && (arg[arg.Length - 1] == '"'))
            {
                arg = arg.Substring(1, arg.Length - 2);
            }

            arg = arg.Trim();
            args.Add(arg.Trim());
        }

        #endregion // Parse methods

        #region ICloneable implementation

        object ICloneable.Clone() => Clone();

        public MelmeliaFile Clone()
        {
            // A clone keeps the same context; without one the private constructor is used. Both
            // paths rebuild ProjectFileName from the current name and path.
            if (m_projectIoContext != null)
            {
                return new MelmeliaFile(FileName, FilePath, Type, m_projectIoContext);
            }
            else
            {
                return new MelmeliaFile(FileName, FilePath, Type);
            }
        }

        #endregion // ICloneable implementation

        public static bool IsType(string filename, MelmeliaFileType type)
        {
            // An invalid name, or a type that reports no extensions, never matches; otherwise the
            // answer is PathUtils.HasAnyExtension over the type's extensions.
            if (!PathUtils.IsFileNameValid(filename))
                return false;

            var extns = type.GetFileExtensions();
            if (extns.Length == 0)
                return false;

            return PathUtils.HasAnyExtension(filename, extns);
        }
    }
}
