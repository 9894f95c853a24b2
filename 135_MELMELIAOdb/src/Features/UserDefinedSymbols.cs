/*
 * Finds, parses and caches user-defined symbols stored as feature files in the archive. Exists
 * only checks that the file is present. ParseAsync checks the nesting path for cycles, then reads
 * the file on a thread-pool task with a features parser that receives this object and the extended
 * path. Results go into a lock-protected dictionary that the indexer and enumerator read. Parser
 * warnings are replayed to every subscriber.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using MELMELIA.Common.Reactive;
using MELMELIA.Errors;
using MELMELIA.Odb.Archive;
using MELMELIA.Odb.Features.Splitting;

namespace MELMELIA.Odb.Features
{
    internal class UserDefinedSymbols : IUserDefinedSymbols, IWarningsSource, IEnumerable<UserDefinedSymbol>
    {
        private readonly IArchive m_archive;
        private readonly Dictionary<string, UserDefinedSymbol> m_symbols = new Dictionary<string, UserDefinedSymbol>();
        private readonly ReplaySubject<Warning> m_warnings = new ReplaySubject<Warning>();

        public UserDefinedSymbol? this[string name]
        {
            get
            {
                lock (m_symbols)
                {
                    m_symbols.TryGetValue(name, out var result);
                    return result;
                }
            }
        }

        public UserDefinedSymbols(IArchive archive)
        {
            m_archive = archive;
        }

        public bool Exists(string name)
        {
            var filePath = Structure.GetUserDefinedSymbolFeaturesFile(name);
            return m_archive.FileExists(filePath);
        }

        public Task<UserDefinedSymbol> ParseAsync(string name, Units units, UserDefinedSymbolPath path)
        {
            // The cycle check runs before Task.Run, so it throws synchronously: with path a->b,
            // asking for a again reports a->b->a.
            if (path.Contains(name))
            {
                var cyclicPath = path.Append(name);
                throw new OdbException($"Found circular reference between user-defined symbols: {cyclicPath}");
            }

            return Task.Run(() =>
            {
                UserDefinedSymbol result;
                try
                {
                    var filePath = Structure.GetUserDefinedSymbolFeaturesFile(name);
                    using (var file = m_archive.GetFileContents(filePath))
                    {
                        var parser = new LayerFeaturesParser(file, filePath, units, this)
                        {
                            Path = path.Append(name)
                        };
                        // A ReplaySubject keeps every warning, so observers that subscribe after
                        // parsing still receive the parser's warnings.
                        m_warnings.SubscribeTo(parser);
                        result = new UserDefinedSymbol(name, parser.Parse().ToList());
                    }
                }
                catch (FileNotFoundException)
                {
                    // FileNotFoundException derives from IOException, so its handler must stay
                    // before the IOException one to produce the not-found message.
                    throw new UserDefinedSymbolException($"User-defined symbol '{name}' not found");
                }
                catch (IOException x)
                {
                    throw new UserDefinedSymbolException($"Error reading user-defined symbol '{name}': {x.Message}", x);
                }

                // Stored only after a successful parse; a later parse of the same name replaces
                // the entry.
                lock (m_symbols)
                    m_symbols[name] = result;
                return result;
            });
        }

        public IEnumerator<UserDefinedSymbol> GetEnumerator()
        {
            lock (m_symbols)
                return m_symbols.Values.ToList().GetEnumerator(); // work on a copy of the values
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public IObservable<Warning> Warnings => m_warnings;
    }
}
