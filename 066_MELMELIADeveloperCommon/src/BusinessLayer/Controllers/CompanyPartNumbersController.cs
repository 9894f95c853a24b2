/*
 * Loads a two-column CSV of company-to-public part number pairs into a cache and translates
 * company numbers through it. The path comes from settings at construction and can be replaced
 * through FullPath, which writes it back to the settings and drops the cache. Every translation
 * first revalidates: the file is reread only when there is no cache or when its last-write time
 * differs from the one recorded after the last successful load. A load failure clears the cache
 * and returns an Error, so translation then yields an empty sequence rather than stale pairs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces;
using MELMELIA.Errors;
using MELMELIA.IO;

namespace MELMELIA.DeveloperCommon.BusinessLayer.Controllers
{

    [Lifetime(Lifetime.InstancePerScope, LifetimeScope.Application)]
    public class CompanyPartNumbersController : ICompanyPartNumbersController
    {
        public CompanyPartNumbersController(ILibrarySettings appSettings)
        {
            m_appSettings = appSettings;
            // A null settings path becomes an empty string, which CacheTranslationsFromFile treats
            // as no file configured and reports no error for.
            m_fullPath = m_appSettings.CompanyPartNumbersPath ?? "";
            m_cachedTranslations = null;
        }

        /// <summary>
        /// Returns null when no path is set, when the cache is current, or after a successful
        /// reload; otherwise returns the error from loading.
        /// </summary>
        public Error? ValidateCsv() => CacheTranslationsFromFile();

        public IEnumerable<string> TranslatePartNumbers(
            IEnumerable<string> companyPartNumbers,
            out Error? error)
        {
            error = ValidateCsv();
            // An empty path gives no error but also leaves no cache, so the result is empty in
            // that case too.
            if (error != null || m_cachedTranslations == null)
            {
                return Enumerable.Empty<string>();
            }

            // Output follows CSV row order, not input order, and the input is searched once per
            // row. Example: rows (A,X),(B,X),(A,Y) with input {A,B} match all three rows, giving
            // X,X,Y, and Distinct reduces that to X,Y.
            return m_cachedTranslations
                .Where(ct => companyPartNumbers.Contains(ct.CompanyPartNumber))
                .Select(ct => ct.PublicPartNumber)
                .Distinct();
        }

        public string FullPath
        {
            get => m_fullPath;
            set
            {
                // Assigning an equal path leaves the stored setting and the cache untouched.
                if (!PathUtils.PathsEqual(value, m_fullPath))
                {
                    m_appSettings.CompanyPartNumbersPath = value;
                    m_fullPath = value ?? "";
                    m_cachedTranslations = null;
                }
            }
        }

        private Error? CacheTranslationsFromFile()
        {
            // Returns before any file access and does not touch the cache.
            if (m_fullPath.Length == 0)
            {
                return null;
            }

            if (!File.Exists(m_fullPath))
            {
                m_cachedTranslations = null;
                return new Error($"File '{m_fullPath}' not found");
            }

            // The cache is reused only if it exists and the file's UTC write time matches the time
            // recorded after the last complete load.
            if (m_cachedTranslations != null &&
                m_lastWriteTime == File.GetLastWriteTimeUtc(m_fullPath))
            {
                return null;
            }

            // The list is rebuilt from nothing; every failure path below sets it back to null, so
            // a partly filled list is never kept.
            m_cachedTranslations = new List<PartNumberPair>();

            // Every row is treated as data because there is no header row, and spaces around
            // fields are trimmed.
            var csvConfig = new CsvConfig().WithoutHeaders().TrimSpaces();

            try
            {
                // FileShare.ReadWrite lets the file be read while another process has it open for
                // writing.
                using var reader = new StreamReader(new FileStream(m_fullPath,
                                                                   FileMode.Open,
                                                                   FileAccess.Read,
                                                                   FileShare.ReadWrite));
                using var csvReader = new CsvHelper.CsvReader(reader, csvConfig);

                while (csvReader.Read())
                {
                    // A row with any field count other than two aborts the whole load.
                    if (csvReader.Context.Record.Length != 2)
                    {
                        m_cachedTranslations = null;
                        return new Error($"2 fields expected in CSV file '{m_fullPath}'");
                    }

                    m_cachedTranslations.Add(new PartNumberPair(csvReader.GetField(0), csvReader.GetField(1)));
                }
            }
            catch (IOException err)
            {
                m_cachedTranslations = null;
                return new Error(err);
            }
            catch (ParseException err)
            {
                m_cachedTranslations = null;
                return new Error(err.Location, $"{err.Message}");
            }

            // Recorded only after a full successful read, so the next validation can skip
            // rereading an unchanged file.
            m_lastWriteTime = File.GetLastWriteTimeUtc(m_fullPath);
            return null;
        }

        /// <summary>
        /// One CSV row: the first field is the company number and the second is the public number.
        /// </summary>
        private struct PartNumberPair
        {
            public readonly string CompanyPartNumber;
            public readonly string PublicPartNumber;

            public PartNumberPair(string companyPartNumber, string publicPartNumber)
            {
                CompanyPartNumber = companyPartNumber;
                PublicPartNumber = publicPartNumber;
            }
        }

        private readonly ILibrarySettings m_appSettings;
        private string m_fullPath;
        private DateTime m_lastWriteTime;
        private List<PartNumberPair>? m_cachedTranslations;
    }
}
