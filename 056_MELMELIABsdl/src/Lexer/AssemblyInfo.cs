using System.Runtime.CompilerServices;

// The package parser and lexer are internal; their tests reach them directly.
[assembly: InternalsVisibleTo("MelFormats.Tests")]
