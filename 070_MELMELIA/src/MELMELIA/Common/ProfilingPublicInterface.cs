using System.Runtime.InteropServices;

namespace MELMELIA.Common
{
    public interface IErrorReport
    {
        string Message { get; set; }
        string SubHeading { get; set; }

        /// <summary>
        /// The bool result is marshalled as a one-byte value so native callers that read a single
        /// byte get the same answer as managed ones.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool Send();
    };

    /// <summary>
    /// Expresses build types - (External -> VS "Release" config, not inc optimisations), (Beta -> "Release" inc. optimisations), (Development -> "Recompile")
    /// </summary>    
    public enum BuildType
    {
        /// <summary>
        /// The explicit values let these enum members be stored or passed as integers; renumbering
        /// would change what existing numbers mean.
        /// </summary>
        External = 0,
        Beta = 1,
        Development = 2
    };

    /// <summary>
    /// Build configurations, matching Visual Studio's configurations
    /// </summary>    
    public enum BuildConfiguration
    {
        Debug = 0,
        Release = 1
    };

    /// <summary>
    /// Build platforms, matching Visual Studio's "platform" table
    /// </summary>    
    public enum BuildPlatform
    {
        None = 0,
        X86 = 1,
        X64 = 2,
        AnyCPU = 3,
        // Names the newer callers use for the same values.
        Unknown = None,
        Universal = AnyCPU,
        Agnostic = AnyCPU
    };

    /// <summary>
    /// Write and WriteLine differ only in the trailing line break; WriteBanner is for heading text.
    /// </summary>
    public interface ILogFile
    {
        string FileName { get; }
        void WriteBanner(string text);
        void Write(string text);
        void WriteLine(string text);
    }

    /// <summary>
    /// Directory locations for output, installation, etc
    /// </summary>  
    public interface ISystemFolders
    {
        /// <summary>
        /// Each member returns a directory path; callers combine file names with these.
        /// </summary>
        string SharedDocs { get; }
        string Settings { get; }
        string MelmeliaAppData { get; }
        string LogFiles { get; }
        string CompilationTemp { get; }
        string Bin { get; }
        string Installation { get; }
    }
}
