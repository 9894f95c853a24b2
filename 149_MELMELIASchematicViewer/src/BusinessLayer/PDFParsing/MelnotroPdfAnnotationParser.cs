/*
 * Matches each link annotation that runs a JavaScript function to the device reference label
 * printed nearest to it on the same page. A text Extractor is started first, so word extraction
 * runs while the JavaScript name tree is read into a map from "Show" function names to script
 * text. The device IDs from the bookmark tree are then located among the extracted words and
 * grouped by page. Under a read lock, each page's JavaScript links are paired with their script
 * text and a distance-ordered shortlist of nearby labels, and MelnotroBookmarkLocationAssigner
 * settles which label each one gets. A final pass adds entries for the base reference of
 * multi-reference devices.
 */
namespace MELMELIA.SchematicViewer.BusinessLayer.PDFParsing
{
    using Search;
    using Annotations;
    using Bookmarks;
    using Collections;
    using pdftron.PDF;
    using pdftron.SDF;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Action = pdftron.PDF.Action;

    internal class MelnotroPdfAnnotationParser
    {
        /// <summary>
        /// Stripped from both ends of a link's script string, so a call such as "ShowX();" becomes
        /// the key "ShowX".
        /// </summary>
        private readonly static char[] m_charactersToTrim = { '(', ')', ';' };
        /// <summary>
        /// One or two capital letters and digits, then one trailing capital or underscore; group 1
        /// is the part before that last character, so "RV12_" gives "RV12".
        /// </summary>
        private const string MultiRefDevice = @"([A-Z][A-Z]?[0-9]+)[A-Z_]$";
        private const string JavaScriptTag = "JavaScript";
        private const string NamesTag = "Names";
        /// <summary>
        /// The candidate list always keeps the six nearest labels, then continues while labels are
        /// nearer than the distance below.
        /// </summary>
        private const int MinimumNumberOfClosestReferencesToCheck = 6;
        private const double MinimumDistanceFromAnnotationToSearch = 20.0;

        public bool IsSuitableForParsing(PDFDoc doc)
        {
            // Requires a valid first bookmark and at least one "Show" function in the JavaScript
            // name tree.
            return doc.GetFirstBookmark().IsValid() && GetAnnotationJavaScriptFunctions(doc).Count > 0;
        }

        public List<PdfAnnotationResult> Parse(PDFDoc doc)
        {
            var parsed = ParseAnnotationProperties(doc);
            return AddSingleReferenceForMultiReferenceDevices(parsed);
        }

        private List<PdfAnnotationResult> ParseAnnotationProperties(PDFDoc doc)
        {
            var extractor = new Extractor(doc);
            // Started before the name tree and bookmarks are read so extraction overlaps that
            // work; FindbookMarkLocationsFromExtractedWords waits for it before reading any words.
            extractor.Start();

            var annotationInfo = GetAnnotationJavaScriptFunctions(doc);
            var bookmarkLocations = FindbookMarkLocationsFromExtractedWords(doc, extractor);

            IEnumerable<PdfAnnotationResult> AssignAnnotationsToBookmarksByPage (Page page)
            {
                var allocations = FindBookmarksClosestToAnnotations(page, bookmarkLocations, annotationInfo);
                var results = AllocateBookmarksToAnnotations(allocations);
                // The tuple holds (function script, chosen label), so PdfAnnotationResult receives
                // the label first.
                return results.Select(x => new PdfAnnotationResult(x.Item2, x.Item1));
            }

            var annotationInformation = new List<PdfAnnotationResult>();
            try
            {
                // The page loop runs under the read lock, which finally releases even if a page
                // throws; the name tree and word locations are gathered before the lock is taken.
                doc.LockRead();
                foreach (var page in GetPages(doc))
                {
                    annotationInformation.AddRange(AssignAnnotationsToBookmarksByPage(page));
                }
            }
            finally
            {
                doc.UnlockRead();
            }
            return annotationInformation;
        }

        private Dictionary<string, string> GetAnnotationJavaScriptFunctions(PDFDoc doc)
        {
            var names = doc.GetRoot().FindObj(NamesTag);

            if (names == null)
            {
                return new Dictionary<string, string>(0);
            }

            // Looks for the "JavaScript" entry of the Names dictionary; a missing entry leaves the
            // default tuple, whose value is null.
            var javaScriptEntry = EnumerateDict(names).FirstOrDefault(entry => entry.key.GetName() == JavaScriptTag && entry.value.IsDict());

            if (javaScriptEntry.value == null)
            {
                return new Dictionary<string, string>(0);
            }

            // The first entry of the JavaScript dictionary is taken as the array of names and
            // actions; an empty dictionary gives null and so an empty map.
            var arrayWithProperties = EnumerateDict(javaScriptEntry.value).FirstOrDefault().value;

            if (arrayWithProperties == null)
            {
                return new Dictionary<string, string>(0);
            }

            return ExtractFuncNamesAndText(arrayWithProperties);
        }

        private Dictionary<string, string> ExtractFuncNamesAndText(Obj arrayWithProperties)
        {
            var mappings = new Dictionary<string, string>();

            // Elements are read in order: each string becomes the current function name, and a
            // following dictionary supplies its script as that dictionary's first string-valued
            // entry. A dictionary seen before any string gets the empty name, which fails the
            // "Show" test; a repeated "Show" name makes Add throw.
            if (arrayWithProperties.IsArray())
            {
                var functionName = "";

                for (int i = 0; i < arrayWithProperties.Size(); i++)
                {
                    var element = arrayWithProperties.GetAt(i);

                    if (element.IsString())
                    {
                        functionName = element.GetAsPDFText();
                    }
                    else if (element.IsDict())
                    {
                        var bleh = EnumerateDict(element).FirstOrDefault(x => x.value.IsString()).value;
                        var jsToUse = bleh?.GetAsPDFText();
                        if (jsToUse != null && functionName.StartsWith("Show"))
                        {
                            mappings.Add(functionName, jsToUse);
                        }
                    }
                }
            }

            return mappings;
        }

        protected IEnumerable<(Obj key, Obj value)> EnumerateDict(Obj thingToEnumerate)
        {
            // The iterator is disposed when enumeration finishes or the caller stops early, as
            // FirstOrDefault does; each pair is yielded before advancing.
            using (DictIterator itr = thingToEnumerate.GetDictIterator())
            {
                while (itr.HasNext())
                {
                    yield return (itr.Key(), itr.Value());
                    itr.Next();
                }
            }
        }


        private Dictionary<int, List<SearchResult>> FindbookMarkLocationsFromExtractedWords(PDFDoc doc, Extractor extractor)
        {
            // Only device IDs are wanted from the bookmark tree, since they are the labels
            // searched for in the page text.
            var bookmarkReader = new MelnotroBookmarkReader { DeviceIdsOnly = true };
            var bookmarkParseResult = bookmarkReader.Parse(doc.GetFirstBookmark(), System.Threading.CancellationToken.None);

            // Extraction must be complete before the words are searched for the IDs; the returned
            // locations are keyed by page number.
            extractor.WaitForCompletion();
            var words = extractor.Words.GetAllSearchResults();

            var bookmarkLocationFinder = new MelnotroBookmarkLocator();
            return bookmarkLocationFinder.FindLocations(words, bookmarkParseResult.DeviceIDs);
        }

        private List<AnnotationBookmarkAssignment> FindBookmarksClosestToAnnotations(Page page, Dictionary<int, List<SearchResult>> bookmarkLocations, Dictionary<string, string> annotTextByName)
        {
            string GetMatchingEntry(string funcNameToFind)
            {
                // Trim affects only the ends, so characters inside the name stay; TryGetValue
                // leaves null when no function matches.
                var funcNameStripped = funcNameToFind.Trim(m_charactersToTrim);
                annotTextByName.TryGetValue(funcNameStripped, out var results);
                return results;
            }

            var pageNumber = page.GetIndex();
            bookmarkLocations.TryGetValue(pageNumber, out var references);

            // A page with no located labels yields no assignments, so its annotations are skipped.
            if (references == null)
            {
                return new List<AnnotationBookmarkAssignment>(0);
            }
            var closestReferencesForAnnotations = new List<AnnotationBookmarkAssignment>();

            void AddClosestBookmarksToAnnotation((Annot annotation, Action action) annotationDetails)
            {
                // Every string-valued entry of the action dictionary is treated as a possible
                // function call, and the candidate list is rebuilt for each one.
                foreach (var (key, value) in EnumerateDict(annotationDetails.action.GetSDFObj()))
                {
                    if (value.IsString())
                    {
                        var stringVal = value.GetAsPDFText();
                        var rect = annotationDetails.annotation.GetRect();
                        var positionOfAnnotation = new Coordinates(rect.x1, rect.y1, rect.x2, rect.y2);
                        var foundBookmarks = FindClosestReferencesFromComponent(positionOfAnnotation, references);
                        // Annotations with no candidates are dropped here, which keeps every
                        // AnnotationBookmarkAssignment non-empty.
                        if (foundBookmarks.Count == 0)
                        {
                            continue;
                        }

                        var matchingEntry = GetMatchingEntry(stringVal);
                        if (matchingEntry != null)
                        {
                            closestReferencesForAnnotations.Add(new AnnotationBookmarkAssignment(matchingEntry, foundBookmarks));
                        }
                    }
                }
            }

            foreach (var annotation in GetJavaScriptAnnotationActions(page))
            {
                AddClosestBookmarksToAnnotation(annotation);
            }
            return closestReferencesForAnnotations;
        }

        private IEnumerable<(Annot, Action)> GetJavaScriptAnnotationActions(Page page)
        {
            var annotationCount = page.GetNumAnnots();

            // Only valid Link annotations whose action is JavaScript are yielded, lazily and in
            // annotation order.
            for (int i = 0; i < annotationCount; i++)
            {
                Annot annotation = page.GetAnnot(i);

                //There's also a Widget type containing a link type, but don't think it 
                //is interesting within these documents

                if (annotation.IsValid() && annotation.GetType() == Annot.Type.e_Link)
                {
                    var annotationLink = new pdftron.PDF.Annots.Link(annotation);
                    var linkAction = annotationLink.GetAction();
                    if (linkAction.GetType() == Action.Type.e_JavaScript)
                    {
                        yield return (annotation, linkAction);
                    }

                }
            }
        }

        private IList<FoundBookmark> FindClosestReferencesFromComponent(Coordinates annotationLocation, IEnumerable<SearchResult> bookmarksOnPage)
        { 
            // Sorted ascending by distance, so TakeWhile can stop at the first label that is both
            // past the sixth and at least 20.0 away.
            var allReferencesWithDistances = bookmarksOnPage.Select(r => new FoundBookmark(r.Text, FindDistanceFromAnnotation(annotationLocation, r.Position))).OrderBy(r => r.DistanceFromAnnotation);

            bool MoreDistancesRequired(FoundBookmark mark, int counter)
            {
                //due to OrderBy this check will require last non-annotation, but there is no way of knowing this 
                //until we see the next bookmark label.
                if (counter < MinimumNumberOfClosestReferencesToCheck)
                {
                    return true;
                }

                if (mark.DistanceFromAnnotation < MinimumDistanceFromAnnotationToSearch)
                {
                    return true;
                }

                return false;
            }
            // The counter is the zero-based position: distances 1, 2, 3, 4, 5, 6, 15, 25 keep the
            // first six by count, keep 15 as under 20.0, and stop at 25, giving seven. With fewer
            // than six labels, all are kept.
            return allReferencesWithDistances.TakeWhile(MoreDistancesRequired).ToList();
        }

        private double FindDistanceFromAnnotation(Coordinates annotPosition, Coordinates bookmarkPostion)
        {
            // Measured from the annotation's rectangle to the label's centre point, using
            // Coordinates.GetShortestDistanceToPoint.
            var bookmarkCentre = GetCentreOfRectangle(bookmarkPostion);
            return annotPosition.GetShortestDistanceToPoint(bookmarkCentre);
        }

        private (double x, double y) GetCentreOfRectangle(Coordinates coords)
        {
            // Midpoint on each axis: bottom-left (10, 20) and top-right (30, 60) give (20, 40).
            var xPos = coords.BottomLeftX + 0.5 * (coords.TopRightX - coords.BottomLeftX);
            var yPos = coords.BottomLeftY + 0.5 * (coords.TopRightY - coords.BottomLeftY);
            return (xPos, yPos);
        }

        private IEnumerable<(string, string)> AllocateBookmarksToAnnotations(List<AnnotationBookmarkAssignment> referenceSelections)
        {
            var annotationSelector = new MelnotroBookmarkLocationAssigner(referenceSelections);
            // Conflicts are resolved before the selector is enumerated, so each pair carries the
            // reference chosen after resolution.
            annotationSelector.ResolveAllConflicts();
            return annotationSelector.Select(x => (x.AnnotationFunctionString, x.CurrentReference));
        }

        private IEnumerable<Page> GetPages(PDFDoc doc)
        {
            // Disposes the iterator when enumeration ends; Current is yielded before Next, so the
            // first page is included.
            using (PageIterator itr = doc.GetPageIterator())
            {
                while (itr.HasNext())
                {
                    yield return itr.Current();
                    itr.Next();
                }
            }
        }


        private List<PdfAnnotationResult> AddSingleReferenceForMultiReferenceDevices(List<PdfAnnotationResult> results)
        {
            // If no result has a "Reference" key, the list is returned unchanged.
            if (!results.Any(r => r.Result.ContainsKey("Reference")))
            {
                return results;
            }

            //Multi-reference devices split out to reference and reference_, e.g RV12 and RV12_.
            var existingReferences = results.Select(r => r.Result["Reference"]).ToSet();
            // existingReferences is captured before any additions, so a base such as "RV12" gets a
            // new entry only if it was not already a result.
            var multiRefResults = results.Where(r => Regex.IsMatch(r.Result["Reference"], MultiRefDevice));

            // Grouping by base reference means "RV12A" and "RV12_" add a single "RV12" entry,
            // built from the first result in the group. GroupBy reads all of results on the first
            // iteration, so the Adds inside the loop do not disturb it.
            var groupedDevices = multiRefResults.GroupBy(mr => Regex.Match(mr.Result["Reference"], MultiRefDevice).Groups[1].Value);
            foreach (var multi in groupedDevices)
            {
                if (!existingReferences.Contains(multi.Key))
                {
                    results.Add(new PdfAnnotationResult(multi.Key, multi.First()));
                }
            }

            return results;
        }
    }

    [Serializable]
    public class PdfAnnotationParseException : Exception
    {
        public PdfAnnotationParseException()
        {
        }

        public PdfAnnotationParseException(string message) : base(message)
        {
        }
    }
}
