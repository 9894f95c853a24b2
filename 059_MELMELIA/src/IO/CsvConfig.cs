using System.Globalization;
using CsvHelper.Configuration;
using CsvTrimOptions = CsvHelper.Configuration.TrimOptions;

namespace MELMELIA.IO
{
    /// <summary>
    /// Fluent wrapper around a CsvHelper Configuration. Each With method changes this instance and
    /// returns it.
    /// </summary>
    public class CsvConfig
    {
        /// <summary>
        /// Gets the 'default' config. This is composed of invariant culture, and will feature a header record.
        /// Delimiter is a comma.
        /// </summary>
        public static CsvConfig Default
        {
            // A new instance on every call, so chained changes never leak into other users of
            // Default.
            get { return new CsvConfig(); }
        }

        /// <summary>
        /// Specifies that there is no header record, i.e. the first record is data.
        /// </summary>
        /// <returns></returns>
        public CsvConfig WithoutHeaders()
        {
            // Changes this instance in place; keep the object and the changes stay.
            m_config.HasHeaderRecord = false;
            return this;
        }

        /// <summary>
        /// Specifies a string to be used as the field delimiter.
        /// </summary>
        /// <param name="delimiter">The delimiter.</param>
        public CsvConfig WithDelimiter(string delimiter)
        {
            // CsvHelper uses the whole string as the delimiter, so it can be longer than one
            // character.
            m_config.Delimiter = delimiter;
            return this;
        }

        /// <summary>
        /// Enable trimming of spaces and tabs outside quotes
        /// </summary>
        public CsvConfig TrimSpaces()
        {
            // Sets trimming alone, replacing any TrimOptions value set earlier rather than
            // combining with it.
            m_config.TrimOptions = CsvTrimOptions.Trim;
            return this;
        }

        /// <summary>
        /// Specifies a character to be used as the field delimiter.
        /// </summary>
        /// <param name="delimiter">The delimiter.</param>
        public CsvConfig WithDelimiter(char delimiter)
        {
            string s = delimiter.ToString();
            return WithDelimiter(s);
        }

        public CsvConfig WithCulture(CultureInfo culture)
        {
            // Replaces the invariant culture set at construction, which affects how numbers and
            // dates are parsed.
            m_config.CultureInfo = culture;
            return this;
        }

        /// <summary>
        /// Specify that questionable data (such as a quote inside a field) is ignored.
        /// </summary>
        /// <remarks>
        /// Disables the default action taken when bad (questionable) CSV data is encountered.  This can occur on occasions such as a quote discovered in the middle of 
        /// a data field (which is not expected). Disabling the behaviour means the user accepts that this kind of error will be ignored, as would be the case in Excel.
        /// </remarks>
        public CsvConfig IgnoreBadData()
        {
            // A null callback tells CsvHelper to take no action on bad data instead of throwing.
            m_config.BadDataFound = null;
            return this;
        }

        /// <summary>
        /// Specify that missing fields are ignored when reading the CSV file.
        /// </summary>
        /// <remarks>
        /// Disables the default action taken when a field is missing. This allows
        /// ragged data.  For example, a CSV file with some lines of three fields and others of four can be parsed by this configuration.
        /// </remarks>
        public CsvConfig IgnoreMissingFields()
        {
            // With a null callback, missing fields on short rows stop throwing. This is what
            // allows ragged rows.
            m_config.MissingFieldFound = null;
            return this;
        }

        /// <summary>
        /// Specify that empty lines should be ignored when reading the CSV file.
        /// </summary>
        public CsvConfig IgnoreBlankLines()
        {
            m_config.IgnoreBlankLines = true;
            return this;
        }

        /// <summary>
        /// Specify that empty lines should be kept as data when reading the CSV file (default is to ignore).
        /// </summary>
        public CsvConfig KeepBlankLines()
        {
            m_config.IgnoreBlankLines = false;
            return this;
        }

        /// <summary>
        /// Specify that read errors should be thrown when a change in the number of colums is encountered. This does not satisfy the 'ragged' requirements, which need the
        /// <see cref="IgnoreMissingFields"/> modification to CSV behaviour.
        /// </summary>
        public CsvConfig DetectColumnCountChanges()
        {
            m_config.DetectColumnCountChanges = true;
            return this;
        }

        /// <summary>
        /// Registers the given class map.
        /// </summary>
        /// <typeparam name="TMap">The class map type.</typeparam>
        public CsvConfig WithClassMap<TMap>() where TMap : CsvHelper.Configuration.ClassMap
        {
            // Registers the map on the wrapped Configuration right away.
            m_config.RegisterClassMap<TMap>();
            return this;
        }

        /// <summary>
        /// Hands out the wrapped instance itself, so changes made on the CsvConfig afterwards also
        /// reach the Configuration returned here.
        /// </summary>
        public static implicit operator Configuration(CsvConfig config)
        {
            return config.m_config;
        }

        /// <summary>
        /// Invariant culture by default, so files parse the same way on any locale.
        /// </summary>
        private readonly Configuration m_config = new Configuration(CultureInfo.InvariantCulture);
    }
}
