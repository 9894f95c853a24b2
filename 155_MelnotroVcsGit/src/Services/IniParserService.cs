/*
 * Extracts key values from both sides of a merge conflict in an ini-style file. ParseConflictDiff
 * must be called first. It diffs the common ancestor blob against ours and against theirs, and
 * keeps both unified patches in fields. GetRemoves and GetAddings then parse the chosen patch as
 * ini text. They return the values of a key whose line was removed or added, within sections whose
 * name contains the given text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text.RegularExpressions;
using LibGit2Sharp;
using IniParser;

namespace Melnotro.Vcs.Git.Services
{
    public class IniParserService
    {
        private readonly FileIniDataParser iniParser;

        private string ourDiff;
        private string theirsDiff;

        public IniParserService()
        {
            iniParser = new FileIniDataParser();
            iniParser.Parser.Configuration.AssigmentSpacer = "";
            // An optional leading '+' or '-' is allowed before '[', so section headers marked as
            // added or removed in a patch still open a section.
            iniParser.Parser.Configuration.SectionRegex = new Regex(@"^(\s*?)[\+-]?\[{1}\s*[_\{\}\#\+\;\%\(\)\=\?\&\$\,\:\/\.\-\w\d\s\\\~]+\s*](\s*?)$");
            // A patch repeats keys and mixes in non-ini lines such as hunk headers, so duplicates
            // are allowed and unparsable lines are skipped.
            iniParser.Parser.Configuration.AllowDuplicateKeys = true;
            iniParser.Parser.Configuration.AllowDuplicateSections = true;
            iniParser.Parser.Configuration.SkipInvalidLines = true;
        }

        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "LibGit2Sharp.Repository.Diff.Compare(ComparableBlob,ComparableBlob)")]
        public bool ParseConflictDiff(Repository repository, Conflict conflict)
        {
            // A side with no entry in the conflict, such as a file deleted on one branch, has a
            // null id and so a null blob.
            var ourBlob = Lookup<Blob>(repository, conflict.Ours?.Id);
            var ancestorBlob = Lookup<Blob>(repository, conflict.Ancestor?.Id);
            var theirsBlob = Lookup<Blob>(repository, conflict.Theirs?.Id);

            // Retrieves diff between versions
            ourDiff = GetPatch(repository, ancestorBlob, ourBlob);
            theirsDiff = GetPatch(repository, ancestorBlob, theirsBlob);

            // Always true; failures surface only as exceptions from the lookup or the diff.
            return true;            
        }

        public IEnumerable<string> GetRemoves(string sectionName, string parameterName, DiffTarget target)
        {
            // Removed patch lines start with '-', so "-Width=10" inside "[Board]" parses as key
            // "-Width" with value "10".
            var paramName = "-" + parameterName;
            switch (target)
            {
                case DiffTarget.Ours:
                    return GetParameterValues(ourDiff, sectionName, paramName);
                case DiffTarget.Theirs:
                    return GetParameterValues(theirsDiff, sectionName, paramName);
            }
            // A target other than Ours or Theirs yields no values.
            return Enumerable.Empty<string>();
        }

        public IEnumerable<string> GetAddings(string sectionName, string parameterName, DiffTarget target)
        {
            var paramName = "+" + parameterName;
            switch (target)
            {
                case DiffTarget.Ours:
                    return GetParameterValues(ourDiff, sectionName, paramName);
                case DiffTarget.Theirs:
                    return GetParameterValues(theirsDiff, sectionName, paramName);                    
            }
            return Enumerable.Empty<string>();
        }

        private IEnumerable<string> GetParameterValues(string data, string sectionName, string parameterName)
        {
            // The patch is parsed again on every call. The section filter is a case-sensitive
            // substring test, and each matching section yields one value for the key.
            return iniParser.Parser.Parse(data).Sections
                .Where(s => s.SectionName.IndexOf(sectionName) >= 0)
                .Select(s => s.Keys[parameterName]);
        }

        private T Lookup<T>(Repository repository, ObjectId id) where T : GitObject
        {
            // A null id returns null without touching the repository.
            return id == null ? null : repository.Lookup<T>(id);
        }

        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "LibGit2Sharp.Repository.Diff.Compare(ComparableBlob,ComparableBlob)")]
        private string GetPatch(Repository repository, Blob oldBlob, Blob newBlob)
        {
            return repository.Diff.Compare(oldBlob, newBlob).Patch;
        }
    }
}
