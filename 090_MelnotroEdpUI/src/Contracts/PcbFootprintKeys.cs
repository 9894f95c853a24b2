using System;
using RT_Library;

namespace Melnotro.Edp.UI.Contracts
{
    /// <summary>
    /// Identifies a footprint in the installed libraries; equal keys find the same footprint.
    /// </summary>
    public class KeyPcbFootprint : IEquatable<KeyPcbFootprint>
    {
        public KeyPcbFootprint(TLibIdentifierKind libIdentifierKind, string libraryIdentifier, string name)
        {
            LibIdentifierKind = libIdentifierKind;
            LibraryIdentifier = libraryIdentifier;
            Name = name;
        }

        public TLibIdentifierKind LibIdentifierKind { get; }

        public string LibraryIdentifier { get; }

        public string Name { get; }

        public bool Equals(KeyPcbFootprint other)
        {
            return other != null && LibIdentifierKind == other.LibIdentifierKind &&
                   string.Equals(LibraryIdentifier, other.LibraryIdentifier, StringComparison.OrdinalIgnoreCase) &&
                   string.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj) => Equals(obj as KeyPcbFootprint);

        public override int GetHashCode()
        {
            return ((int)LibIdentifierKind * 397) ^ StringComparer.OrdinalIgnoreCase.GetHashCode(LibraryIdentifier ?? string.Empty) ^
                   StringComparer.OrdinalIgnoreCase.GetHashCode(Name ?? string.Empty);
        }
    }

    /// <summary>
    /// A footprint found in a library: the data file holding it and the library it came from.
    /// </summary>
    public class PcbFootprintInfo
    {
        public PcbFootprintInfo(string name, string libraryPath, string librarySource)
        {
            Name = name;
            LibraryPath = libraryPath;
            LibrarySource = librarySource;
        }

        public string Name { get; }

        public string LibraryPath { get; }

        public string LibrarySource { get; }
    }
}
