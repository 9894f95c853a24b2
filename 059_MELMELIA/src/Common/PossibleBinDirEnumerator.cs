/*
 * Yields candidate bin directories in search order: the program's own bin directory, the
 * installation folder's bin, each PATH entry, and then the bin of each installation recorded in
 * the registry, newest version first. The sequence is lazy, so later sources are read only if the
 * caller keeps enumerating, and duplicate directories are not removed.
 */
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MELMELIA.Common
{
    internal class PossibleBinDirEnumerator : IEnumerable<string>
    {
        public IEnumerator<string> GetEnumerator()
        {
            yield return Melmelia.BinDir;

            string installPath = SystemFolders.Installation;
            // An empty installation path is skipped rather than combined into a relative "bin".
            if (installPath.Length > 0)
            {
                yield return Path.Combine(installPath, "bin");
            }

            // PATH is split on semicolons with empty segments dropped, and each entry is yielded
            // as written, without checking that it exists.
            var pathDirs = Environment.GetEnvironmentVariable("PATH")
                .Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            foreach(var dir in pathDirs)
            {
                yield return dir;
            }

            // The 32-bit and 64-bit registry views are merged and sorted by parsed version,
            // descending, so 2.10 comes before 2.9.
            IEnumerable<(Version version, string path)> versionedInstallations =
                from melmelia in (GetMelmeliaInstallations(RegistryView.Registry32).Concat(GetMelmeliaInstallations(RegistryView.Registry64)))
                orderby melmelia.version
                descending
                select melmelia;

            foreach (var v in versionedInstallations)
            {
                yield return Path.Combine(v.path, "bin");
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private static IEnumerable<(Version version, string path)> GetMelmeliaInstallations(RegistryView view)
        {
            var versions = new List<(Version version, string path)>();
            // Any failure while reading the registry is swallowed, and the entries collected so
            // far are returned, so the result may be empty or partial.
            try
            {
                using (var hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
                using (var software = hklm.OpenSubKey(@"Software\MELMELIA"))
                {
                    if (software != null)
                    {
                        foreach (var versionString in software.GetSubKeyNames())
                        {
                            // Only subkeys whose names parse as a version, such as "3.1", and that
                            // hold a string InstallDirectory value are listed.
                            if (Version.TryParse(versionString, out Version v))
                            {
                                var versionKey = software.OpenSubKey(versionString);
                                string installDir = versionKey.GetValue("InstallDirectory", null) as string;
                                if (installDir != null)
                                {
                                    versions.Add((v, installDir));
                                }

                            }
                        }
                    }
                }
            }
            catch
            {

            }
            return versions;
        }
    }
}
