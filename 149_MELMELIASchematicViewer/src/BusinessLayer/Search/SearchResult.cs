using System;
using System.Text.RegularExpressions;

namespace MELMELIA.SchematicViewer.BusinessLayer.Search {
    /// <summary>
    /// A single hit. Equals is exact on text, page, position and owning device; IsCloseTo is the
    /// looser test used to merge near-duplicates.
    /// </summary>
    internal class SearchResult {
        /// <summary>
        /// The maximum distance between search result before two are considered different. Our current text coordinates have a higher
        /// resolution than the locations given from the clickable areas. 
        /// </summary>
        private const int m_similarDistanceThreshold = 3;

        // The pattern provides two groups:
        //   1: The optional bookmark prefix (CO or PI)
        //   2: The remainder - i.e. the text of the device, pin or net.
        private static readonly Regex m_regex = new Regex("^(CO|PI)?(.+)$");

        public SearchResult(int page, string text, Coordinates coordinates) {
            Position = coordinates;
            Text = text;
            Page = page;
        }

        public SearchResult(int page, string text, Coordinates coordinates, DescriptorType descriptorType) {
            Position = coordinates;
            Text = text;
            Page = page;
            Descriptor = descriptorType;
        }

        public SearchResult(int page, string text, Coordinates coordinates, DescriptorType descriptorType, SearchResult owningDevice) {
            Position = coordinates;
            Text = text;
            Page = page;
            Descriptor = descriptorType;
            OwningDeviceResult = owningDevice;
        }

        public Coordinates Position { get; }
        public int Page { get; }
        public string Text { get; }
        public DescriptorType? Descriptor { get; }
        public SearchResult OwningDeviceResult { get; }
        public bool IsPin => Descriptor == DescriptorType.Pin;

        public SearchType DeviceSearchType { get; set; }
        public string PinName { get; private set; }

        /// <summary>
        /// Calculate the distance to the given search result
        /// </summary>
        /// <param name="otherResult">The search to compare to</param>
        /// <returns>The distance to the other point (if on the same page) or -1.</returns>
        public double DistanceFrom(SearchResult otherResult) {
            // -1 means no distance applies, for a null result or one on another page.
            if (otherResult == null) {
                return -1;
            }
            if (Page != otherResult.Page) {
                return -1;
            }
            return Position.GetDistanceFrom(otherResult.Position);
        }

        public override bool Equals(object obj) {
            return Equals(obj as SearchResult);
        }

        /// <summary>
        /// Descriptor, DeviceSearchType and PinName play no part in equality.
        /// </summary>
        public bool Equals(SearchResult other) {
            if (other == null) {
                return false;
            }
            if (Text != other.Text) {
                return false;
            }
            if (Page != other.Page) {
                return false;
            }
            if (!Position.Equals(other.Position)) {
                return false;
            }
            if (!CompareOwningDevice(other)) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// other must not be null. The threshold is strict: a distance of 2.9 counts as close, 3.0
        /// does not.
        /// </summary>
        public bool IsCloseTo(SearchResult other) {
            return Page == other.Page
                && Position.GetDistanceFrom(other.Position) < m_similarDistanceThreshold
                && TextEqualWithBookmarkPrefix(other)
                && CompareOwningDevice(other);
        }

        /// <summary>
        /// Uses only fields that Equals also checks, so equal results always hash alike.
        /// </summary>
        public override int GetHashCode() {
            return HashCode.Combine(Text, Page, Position);
        }

        public override string ToString() {
            return $"({Text}, {Page}, {Position})";
        }

        private bool CompareOwningDevice(SearchResult other) {
            // The reference check also ends the recursion early when both chains share the same
            // owning device.
            if ((object)OwningDeviceResult == (object)other.OwningDeviceResult) {
                // Covers both being null
                return true;
            }

            if (OwningDeviceResult == null || other.OwningDeviceResult == null) {
                return false;
            }

            // Recurses up the chain of owning devices.
            return OwningDeviceResult.Equals(other.OwningDeviceResult);
        }

        /// <summary>
        /// Changes this instance and returns it for chaining, not a copy.
        /// </summary>
        public SearchResult WithPinName(string pinName) {
            PinName = pinName;
            return this;
        }

        private bool TextEqualWithBookmarkPrefix(SearchResult other) {
            // "COR1" splits into ("CO", "R1") and "R1" into ("", "R1"), so they match; "COR1" and
            // "PIR1" do not. A bare "CO" keeps "CO" as the remainder, because the remainder needs
            // at least one character.
            var myMatch = m_regex.Match(Text);
            var otherMatch = m_regex.Match(other.Text);

            // Search term (index 2) must match for the search results to be considered equivalent
            if (myMatch.Groups[2].Value == otherMatch.Groups[2].Value) {
                // CO or PI prefix (index 1) have to match also, unless one or both are empty.
                // That prevents a pin and net being considered equal...
                if (
                    string.IsNullOrEmpty(myMatch.Groups[1].Value)
                    || string.IsNullOrEmpty(otherMatch.Groups[1].Value)
                    || myMatch.Groups[1].Value == otherMatch.Groups[1].Value
                ) {
                    return true;
                }
            }

            return false;
        }
    }
}
