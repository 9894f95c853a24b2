using pdftron.Common;
using pdftron.PDF;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.Controls;

namespace MELMELIA.SchematicViewer.BusinessLayer.PDFParsing
{
    /// <summary>
    /// Parses the Annotations of a PDF file to extract a tuple of annotation keys and their values.
    /// </summary>
    [Lifetime(Lifetime.SingleInstance)]
    public class PdfAnnotationParser : IPdfAnnotationParser
    {
        /// <summary>
        /// Was the PDF created by Melnotro and have Annotations that are processable.
        /// </summary>
        public bool HasRequiredAnnotations(string filePath)
            => RunPdfDocOperation(filePath, (pdfDoc) =>
            {
                // Melnotro files are judged by the Melnotro parser's own suitability check; every
                // other creator counts as suitable only if the generic scan finds at least one
                // reference-like string.
                PdfCreator creator = pdfDoc.GetCreator();

                if (creator == PdfCreator.Melnotro)
                {
                    return new MelnotroPdfAnnotationParser().IsSuitableForParsing(pdfDoc);
                }

                // We know how to extract the reference only from Melnotro pdf files, it may be
                // necessary to review other types of generated pdf in future and add
                // type identification and processing.
                return GetResultsFromPdf(pdfDoc).Count != 0;
            });

        /// <summary>
        /// Parses the Annotations of a PDF file to extract a tuple of annotation keys and their values.
        /// </summary>
        public IList<PdfAnnotationResult> ExtractAnnotationFields(string filePath)
            => RunPdfDocOperation(filePath, GetResultsFromPdf);

        /// <summary>
        /// Wraps every PDF read so the library is initialised and the document disposed per call,
        /// and library failures surface as one parse exception type.
        /// </summary>
        private T RunPdfDocOperation<T>(string filePath, Func<PDFDoc, T> action)
        {
            // Only PDFNet errors are translated; any other exception, including the missing-file
            // one from CheckFile, passes through unchanged.
            bool IsPdfNetException(Exception f) => f is PDFNetException || f is PdfNetInitialiseException;
            // Runs before library initialisation so a missing path fails fast without opening
            // PDFNet.
            CheckFile(filePath);

            try
            {
                // The initialisation handle is disposed after the document, because using blocks
                // release in reverse order.
                using (PdfNet.Initialise())
                using (PDFDoc pdfDoc = new PDFDoc(filePath))
                {
                    // Must run before the action reads any objects, otherwise content in encrypted
                    // documents cannot be read.
                    pdfDoc.InitSecurityHandler();

                    return action(pdfDoc);
                }
            }
            catch (Exception fail) when (IsPdfNetException(fail))
            {
                // The original PDFNet exception is not passed on as an inner exception, so its
                // detail is lost here.
                throw new PdfAnnotationParseException("Error occurred parsing annotations from PDF.");
            }
        }

        /// <summary>
        /// Creator detection is repeated here so ExtractAnnotationFields picks the same branch as
        /// HasRequiredAnnotations.
        /// </summary>
        private List<PdfAnnotationResult> GetResultsFromPdf(PDFDoc doc)
        {
            PdfCreator creator = doc.GetCreator();

            if (creator == PdfCreator.Melnotro)
            {
                return ExtractFromMelnotroPdf(doc);
            }

            return ExtractFromUnknownSource(doc);
        }

        private List<PdfAnnotationResult> ExtractFromMelnotroPdf(PDFDoc doc)
        {
            MelnotroPdfAnnotationParser annotationExtractor = new MelnotroPdfAnnotationParser();
            return annotationExtractor.Parse(doc);
        }

        private List<PdfAnnotationResult> ExtractFromUnknownSource(PDFDoc doc)
        {
            var results = new List<PdfAnnotationResult>();

            foreach (var annotation in EnumerateAnnotations(doc))
            {
                // EnumerateAnnotations yields only link annotations with JavaScript actions, so
                // this wrap and GetAction rely on that filter.
                pdftron.PDF.Annots.Link nav = new pdftron.PDF.Annots.Link(annotation);
                var action = nav.GetAction();

                // get the action as an object
                var reference = action.GetSDFObj();

                // if the action is a dict type
                if (reference.IsDict())
                {
                    // pull out the strings using an iterator
                    using (var it = reference.GetDictIterator())
                    {
                        // Every string value in the action dictionary is tested, not just a named
                        // key, so a single action can add several results.
                        while (it.HasNext())
                        {
                            var val = it.Value();
                            if (val.IsString())
                            {
                                string test = val.GetAsPDFText();

                                // The cheap pattern screens candidates before the heavier
                                // key/value regex runs in PdfAnnotationResult.
                                if (m_referenceMatch.IsMatch(test))
                                {
                                    // Results are tagged Unknown so the general key=value pattern
                                    // is used rather than the Melnotro one.
                                    results.Add(new PdfAnnotationResult(test, PdfCreator.Unknown));
                                }
                            }

                            it.Next();
                        }
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// The Annotation type will return PdfAnnotation.Type.Unknown if the annotation is not in the very specific list
        /// of known annotation types. e.g. the Link annotation to mark up the schematic.
        /// However, the <see cref="Annot.GetSDFObj()"/> will always return a dictionary.
        /// It is process that to see if it is something we are interested in.
        /// </summary>
        private IEnumerable<Annot> EnumerateAnnotations(PDFDoc pdfDoc)
        {
            // The iterator holds native resources; disposing it also covers the case where a
            // caller stops enumerating early.
            using (PageIterator iterator = pdfDoc.GetPageIterator())
            {
                while (iterator.HasNext())
                {
                    Page page = iterator.Current();

                    int annotationCount = page.GetNumAnnots();
                    for (int annotationIndex = 0;
                        annotationIndex < annotationCount;
                        annotationIndex++)
                    {
                        Annot annot = page.GetAnnot(annotationIndex);
                        // Invalid or non-link annotations are skipped before the Link wrapper is
                        // built, because the wrapper is only meaningful for link annotations.
                        if (annot.IsValid() &&
                            annot.GetType() == Annot.Type.e_Link)
                        {
                            pdftron.PDF.Annots.Link link = new pdftron.PDF.Annots.Link(annot);
                            var action = link.GetAction();
                            if (action.GetType() == pdftron.PDF.Action.Type.e_JavaScript)
                            {
                                yield return annot;
                            }
                        }
                    }

                    // Advance only after all of this page's annotations are yielded, since
                    // enumeration is lazy and resumes mid-page.
                    iterator.Next();
                }
            }
        }

        /// <summary>
        /// Used to identify the link reference objects we want to extract for parsing.
        /// It is quicker to identify a likely string in the URI object than running
        /// the more complex parsing against it all.
        /// </summary>
        private static readonly Regex m_referenceMatch = new Regex(@"=[A-Z]+[0-9]+('|"")", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Throws the parser's own exception type, so callers can handle a missing file the same
        /// way as a PDF read failure.
        /// </summary>
        private void CheckFile(string filePath)
        {
            if (!File.Exists(filePath))
            {
                throw new PdfAnnotationParseException("File not found : " + filePath);
            }
        }
    }
}
