using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace MELMELIA.SchematicViewer.BusinessLayer.PDFParsing
{
    /// <summary>
    /// Class to represent a set of <see cref="PdfAnnotationResult"/> for a single sheet.
    /// </summary>
    public class PdfAnnotationResult
    {
        // NOTE: all regex are case-sensitive as both Allegro and Melnotro
        // produce their keys and values in explicit case. so we don't want to
        // specialize it for the addition of "Case Insensitive"
        /// <summary>
        /// For the general case where we don't know how the pdf was generated,
        /// this regex will attempt to extract the value fields based on assumptions.
        /// </summary>
        private static readonly Regex m_extractor = new Regex(@"(?:'|"") ([^='""{}]+) (?<!\s) = (?!\s) ([^='""]*) (?:'|"")", RegexOptions.IgnorePatternWhitespace);
        /// <summary>
        /// Matches quoted "key:value" pairs; the key must be non-empty and neither part may contain
        /// a colon or quote, e.g. "Part:C5" gives key Part and value C5.
        /// </summary>
        private static readonly Regex m_melnotroExtractor = new Regex(@"""([^:""]+):([^:""]*)""");
        /// <summary>
        /// Never null after the parsing constructor; the copy constructor leaves it unset.
        /// </summary>
        private readonly string m_line;

        private const string ReferenceKey = "Reference";

        /// <summary>
        /// Extracted result arameters.
        /// </summary>
        public Dictionary<string, string> Result { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Create a result with that is made up from annotations extracted from the PDF.
        /// </summary>
        /// <param name="lineFromFile">Text from the PDF annotation. Must not be null.</param>
        /// <param name="creator">Creator of the PDF; Melnotro text is parsed with the Melnotro specific pattern, otherwise the general one is used.</param>
        public PdfAnnotationResult(string lineFromFile, PdfCreator creator = PdfCreator.Unknown)
        {
            // force object to be non-null to protect getter logic.
            m_line = lineFromFile ?? throw new ArgumentException(nameof(lineFromFile));

            // Parse runs inside the constructor, so Result is fully populated once construction
            // finishes.
            Parse(creator);
        }

        /// <summary>
        /// Create a result with a reference and its data from a string.
        /// </summary>
        /// <param name="deviceRef">Device reference</param>
        /// <param name="lineFromFile">Text from the PDF annotation. Must not be null.</param>
        public PdfAnnotationResult(string deviceRef, string lineFromFile)
            : this(lineFromFile, PdfCreator.Melnotro)
        {
            // Set after Parse so the given reference overrides any Reference key found in the
            // text.
            Result[ReferenceKey] = deviceRef;
        }

        /// <summary>
        /// For multiple identical devices copy results from another <see cref="PdfAnnotationResult"/> object.
        /// </summary>
        /// <param name="deviceRef">Device reference</param>
        /// <param name="resultsToCopy">Data from an existing pdf annotation results object.</param>
        public PdfAnnotationResult(string deviceRef, PdfAnnotationResult resultsToCopy)
        {
            // Add throws on a duplicate key, but the source is a dictionary so its keys are
            // already distinct.
            foreach (var item in resultsToCopy.Result)
            {
                Result.Add(item.Key, item.Value);
            }

            // The indexer replaces the copied reference instead of throwing on the existing key.
            Result[ReferenceKey] = deviceRef;
        }

        public override string ToString()
        {
            if (Result.TryGetValue(ReferenceKey, out string reference))
            {
                return reference;
            }

            return base.ToString();
        }

        private void Parse(PdfCreator creator)
        {
            // The general pattern needs quoted key = value with no space beside '=', e.g.
            // 'Ref=R12' gives key Ref and value R12.
            MatchCollection matches =
                (creator == PdfCreator.Melnotro) ?
                    m_melnotroExtractor.Matches(m_line) :
                    m_extractor.Matches(m_line);

            // extract interesting parts
            foreach (Match match in matches)
            {
                string key = match.Groups[1].Value.Trim();
                string value = match.Groups[2].Value.Trim();

                // With a repeated key, the last match wins.
                Result[key] = value;
            }
        }
    }
}
