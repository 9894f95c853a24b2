using System;
using System.IO;
using System.Reflection;

namespace MELMELIA.Common
{
    /// <summary>Version, build and platform of this MELMELIA build, read from common.dll itself.</summary>
    public static class MelmeliaVersion
    {
        private static readonly Assembly s_assembly = typeof(MelmeliaVersion).Assembly;

        public static Version Current => s_assembly.GetName().Version;

        public static string CurrentString => Current.ToString();

        /// <summary>Major.minor, the part of the version that settings files are kept per.</summary>
        public static string Family => Current.ToString(2);

        /// <summary>Source revision hash: the informational version's text after '+' or '-'.</summary>
        public static string Hash
        {
            get
            {
                var info = s_assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion ?? "";
                int split = info.IndexOfAny(new[] { '+', '-' });
                return split < 0 ? "" : info.Substring(split + 1);
            }
        }

        public static BuildPlatform Platform => IntPtr.Size == 8 ? BuildPlatform.X64 : BuildPlatform.X86;

        public static BuildConfiguration Configuration
        {
            get
            {
#if DEBUG
                return BuildConfiguration.Debug;
#else
                return BuildConfiguration.Release;
#endif
            }
        }

        public static BuildType BuildType => Configuration == BuildConfiguration.Debug ? BuildType.Development : BuildType.External;

        public static DateTime BuildDate => File.GetLastWriteTimeUtc(s_assembly.Location);

        /// <summary>Date the build was released, for maintenance checks: the day it was built.</summary>
        public static DateTime ReleaseDate => BuildDate.Date;

        public static bool IsTestingEnabled => Configuration == BuildConfiguration.Debug || TestingConfig.RunningTests;

        /// <summary>
        /// Rebuilds a version recorded as two words: major in the high and minor in the low 16 bits
        /// of the first, build in the high and revision in the low 16 bits of the second.
        /// </summary>
        public static Version Unpack(uint majorMinor, uint buildRevision)
        {
            return new Version((int)(majorMinor >> 16), (int)(majorMinor & 0xffff),
                (int)(buildRevision >> 16), (int)(buildRevision & 0xffff));
        }
    }
}
