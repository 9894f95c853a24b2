using System.Collections.Generic;
using System.Linq;
using MELMELIA.Odb.Archive;
using MELMELIA.Odb.Features;

namespace MELMELIA.Odb
{
    /// <summary>
    /// Extracts user defined symbols from a layer Features record file stream.
    /// </summary>
    internal class LayerFeaturesUserDefinedSymbolParser
    {
        /// <param name="data">Raw file contents</param>
        /// <param name="filename">Filename for reporting</param>
        /// <param name="userDefinedSymbols">Construct user-defined symbols from name</param>
        public LayerFeaturesUserDefinedSymbolParser(FileContents data, string filename, IUserDefinedSymbols userDefinedSymbols)
        {
            // Units are left unset here. Only the UNITS directive line, which the record reader
            // handles itself, can set them.
            m_userDefinedSymbols = userDefinedSymbols;

            m_records = new LineRecordTextParser(data, filename)
            {
                OnNextRecord = NextRecord
            };
        }

        /// <summary>
        /// Parse user-defined symbol names and return them
        /// </summary>
        public IEnumerable<string> Parse()
        {
            m_records.Parse();

            // No warnings are subscribed here, so problems found while picking out user-defined
            // names are not reported.
            var symbolFactory = new SymbolFactory(m_records.Units, m_userDefinedSymbols);

            return symbolFactory.SelectUserDefinedSymbolNames(m_records.SymbolNames);
        }

        /// <summary>
        /// The next line record within the file stream is parsed and handled
        /// </summary>
        private bool NextRecord(LineRecordType recordType)
        {
            // Only the header records are let through. The first drawn feature stops the scan,
            // because the '$' symbol names come before the features.
            switch (recordType.Value)
            {
                case LineRecordTypes.Units:
                case LineRecordTypes.NumFeatures:
                    return true;
            }

            return false;
        }

        private readonly LineRecordTextParser m_records;
        private readonly IUserDefinedSymbols m_userDefinedSymbols;
    }
}
