using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace MELMELIA.SchematicViewer.BusinessLayer.PDFParsing.Bookmarks
{
    /// <summary>
    /// Static class to assist extracting data from Melnotro specific bookmark text.
    /// </summary>
    internal static class MelnotroBookmarkElementExtractor
    {
        /// <summary>
        /// Anchors nowhere, so "CO" anywhere in the text can match; the case-insensitive option
        /// also accepts "co".
        /// </summary>
        private const string MelnotroCompMatch = @"CO([A-Z]+[0-9]+)";
        private const string MelnotroPinMatch = @"PI(.+)";
        /// <summary>
        /// Alternation order matters: NL and PO are tried before the bare O prefix at each
        /// position.
        /// </summary>
        private const string MelnotroNetMatch = @"(?:NL|PO|O)(.+)$";
        private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;

        /// <summary>
        /// Determine if an element of bookmark text is a component.
        /// If so parse out the reference.
        /// </summary>
        /// <param name="reference">If found specific device reference, otherwise empty.</param>
        public static bool IsPotentialComponentElement(string elementText, out string reference)
        {
            // Out value is reset first so callers always get a non-null string on failure.
            reference = "";

            if (string.IsNullOrEmpty(elementText))
            {
                return false;
            }

            return IsMatch(elementText, MelnotroCompMatch, out reference);
        }

        /// <summary>
        /// Determine if an element of bookmark text is a net.
        /// If so parse out the NetReference.
        /// </summary>
        /// <param name="netReference">If found specific net reference, otherwise empty.</param>
        public static bool IsPotentialNetElement(string elementText, out string netReference)
        {
            netReference = "";

            if (string.IsNullOrEmpty(elementText))
            {
                return false;
            }

            return IsMatch(elementText, MelnotroNetMatch, out netReference);
        }

        public static bool IsPotentialPinElement(string elementText,
                                                 out string deviceReference,
                                                 out string pinNum)
        {
            deviceReference = "";
            pinNum = "";

            if (string.IsNullOrEmpty(elementText))
            {
                return false;
            }

            StringBuilder pinNumBuilder = new StringBuilder();
            // Walks back from the end, moving characters into the pin number until a '0' is found;
            // the '0' itself is dropped and ends the walk.
            string RemovePinCharacters(string text)
            {
                if (text.Length == 0)
                {
                    return "";
                }

                char pinChar = text.Last();
                bool shouldStop = pinChar == '0';

                // If the element is not zero, then append it to pin string
                if (!shouldStop)
                {
                    // Inserted at the front because characters are taken from the end, which keeps
                    // the original order.
                    pinNumBuilder.Insert(0, pinChar);
                }

                text = text.Remove(text.Length - 1, 1);

                // If not already found pin then recurse, otherwise return
                if (!shouldStop)
                {
                    text = RemovePinCharacters(text);
                }

                return text;
            }

            // deviceReference holds everything after "PI" until it is split below.
            if (!IsMatch(elementText, MelnotroPinMatch, out deviceReference))
            {
                return false;
            }

            // Devices that aren't in this format will have a later case.
            // This is the case where the first digits are the device id,
            // and remaining digits are the pin number
            if (deviceReference.Length > 2)
            {
                // remove last character of device ref, and mark as pin number start
                pinNumBuilder.Append(deviceReference.Last());
                // Example: "U1012" moves '2', then the walk takes '1' and stops at '0', leaving
                // device "U1" and pin "12".
                deviceReference = deviceReference.Remove(deviceReference.Length - 1, 1);

                // recursively move trailing characters to the pin number up to and including a zero separator
                deviceReference = RemovePinCharacters(deviceReference);

                // References of two characters or fewer are returned whole and pinNum stays empty.
                pinNum = pinNumBuilder.ToString();
            }

            return true;
        }

        private static bool IsMatch(string text, string pattern, out string firstGroup)
        {
            firstGroup = "";

            var match = Regex.Match(text, pattern, Options);
            if (match.Success)
            {
                // Group 1 is trimmed, so surrounding whitespace never reaches callers.
                firstGroup = match.Groups[1].Value.Trim();
                return true;
            }

            return false;
        }
    }
}
