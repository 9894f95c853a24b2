/*
 * Builds one schematic component from the lines of text produced by the Tcl export. It reads five
 * fixed header lines, then hands each pin block to Pin.Parse. Merged components fold their pins,
 * properties and ids into one instance through Combine. The extractor reference is kept only so
 * that each pin it creates can reach it. Parse errors are raised as ProjectExtractorException,
 * with the offending lines attached so the caller can report them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.NetClasses;
using MELMELIA.DesignerPlugins.OrcadCapture.Tcl;

namespace MELMELIA.DesignerPlugins.OrcadCapture.BusinessLayer.NetClasses
{
    using Common.Properties;


    public class Component : IDesignerComponent
    {
        /// <summary>
        /// Passed unchanged into every Pin created in CreatePin.
        /// </summary>
        readonly ProjectExtractor m_extractor;

        string m_reference;
        /// <summary>
        /// Keyed by pin number. CreatePin rejects a second pin with the same number, while Combine
        /// skips numbers that are already present.
        /// </summary>
        protected internal Dictionary<string, IDesignerPin> PinsDictionary;
        protected internal string PackageName;

        /// <summary>
        /// Starts with the id from header line four, and Combine appends the other component's ids,
        /// duplicates included.
        /// </summary>
        public List<string> Ids;
        public readonly Dictionary<string, string> Properties;
        public string CategorisationString
        {
            get
            {
                string categorisationString;
                // The key name comes from the resources, and a missing key gives an empty string
                // rather than null.
                return Properties.TryGetValue(Resources.Melmelia_Parameter, out categorisationString) ? categorisationString : "";
            }
        }

        public string Reference
        {
            get => m_reference;
            protected internal set => m_reference = value;
        }

        /// <summary>
        /// Returns the same backing field as Reference.
        /// </summary>
        public string LogicalReference => m_reference;

        public IEnumerable<IDesignerPin> Pins => PinsDictionary.Values;

        public IDesignerPin GetPin(string pinNumber)
        {
            // TryGetValue leaves pin null when the number is unknown, so callers get null rather
            // than an exception.
            PinsDictionary.TryGetValue(pinNumber, out IDesignerPin pin);
            return pin;
        }

        public string Description
        {
            // Prefers "Description" over "Desc" when both keys exist, and falls back to an empty
            // string when neither does.
            get => Properties.ContainsKey("Description") ? Properties["Description"] : (Properties.ContainsKey("Desc") ? Properties["Desc"] : "");
        }

        public string Value { get; private set;  } = "";

        public Component(ProjectExtractor extractor)
        {
            m_extractor = extractor;
            Properties = new Dictionary<string, string>();
            PinsDictionary = new Dictionary<string, IDesignerPin>();
            Ids = new List<string>();
        }

        /// <summary>
        /// Expects five header lines (reference, package, value, id, properties) then pin blocks,
        /// each starting at a "MELMELIA DboPortOccurrence Id" line. Lines before the first such
        /// marker join the first block.
        /// </summary>
        public void Parse(List<string> details)
        {
            try
            {
                // Fewer than five lines cannot hold the header, so the index reads below would
                // fail.
                if (details.Count < 5)
                {
                    throw new ProjectExtractorException("Unable to parse component", "Missing details");
                }
                else
                {
                    // Reference is set first, so the error texts on the following lines can name
                    // the component.
                    m_reference = TclParserHelper.SplitDetailLine(details[0], "MELMELIA Placed Part", false, "Unable to parse component name");
                    PackageName = TclParserHelper.SplitDetailLine(details[1], "MELMELIA Package Name", false, $"Unable to parse component '{Reference}' package name");
                    // Value alone may be empty (allowEmpty true); the other header fields throw
                    // when blank.
                    Value = TclParserHelper.SplitDetailLine(details[2], "MELMELIA Part Value", true, $"Unable to parse component '{Reference}' value");
                    Ids.Add(TclParserHelper.SplitDetailLine(details[3], "MELMELIA Part Id", false, $"Unable to parse component '{Reference}' ID"));
                    TclParserHelper.GetUserProperties(details[4], Properties);

                    var pinDetails = new List<string>();
                    // Each marker line closes the previous block and opens a new one that includes
                    // the marker. For example, lines M1, a, M2, b give the pin blocks [M1, a] and
                    // [M2, b].
                    for (int line = 5; line < details.Count; line++)
                    {
                        if (details[line].StartsWith("MELMELIA DboPortOccurrence Id"))
                        {
                            if (pinDetails.Count > 0)
                            {
                                CreatePin(pinDetails);
                            }
                            // Clearing after CreatePin is safe only if Pin.Parse keeps nothing
                            // from the list, because the same list instance is reused.
                            pinDetails.Clear();
                        }
                        pinDetails.Add(details[line]);
                    }

                    if (pinDetails.Count > 0)
                    {
                        CreatePin(pinDetails);
                    }
                }
            }
            catch (ProjectExtractorException e)
            {
                // Only the innermost handler attaches lines, so a more specific set attached lower
                // down is kept; the bare throw preserves the stack trace.
                if (e.ParserLines == null)
                {
                    e.ParserLines = details;
                }
                throw;
            }
            
        }

        public void Combine(Component other)
        {
            // Components can merge only when they share a package, because pins are matched by
            // number alone.
            if (other.PackageName != PackageName)
            {
                throw new ProjectExtractorException("Combining components with different package names", m_reference);
            }

            foreach (KeyValuePair<string, IDesignerPin> pin in other.PinsDictionary)
            {
                // Existing pins win: a pin number already present keeps this component's pin, and
                // the other's is dropped.
                if (!PinsDictionary.ContainsKey(pin.Key))
                {
                    var newPin = pin.Value;
                    ((Pin)newPin).CombineComponent(this);
                    PinsDictionary.Add(pin.Key, newPin);
                }
            }

            foreach (KeyValuePair<string, string> property in other.Properties)
            {
                if (Properties.ContainsKey(property.Key))
                {
                    // Differing values are joined. For example, "5%" here and "10%" in other
                    // become "5%, 10%", while equal values are left as they are.
                    if (property.Value != Properties[property.Key])
                    {
                        Properties[property.Key] = string.Format("{0}, {1}", Properties[property.Key], property.Value);
                    }
                }
                else
                {
                    Properties.Add(property.Key, property.Value);
                }
            }
            Ids.AddRange(other.Ids);
        }

        private void CreatePin(List<string> details)
        {
            // Pins whose Parse returns false are skipped silently, whereas a duplicate number
            // aborts the whole component.
            var currentPin = new Pin(this, m_extractor);
            var validPin = currentPin.Parse(details);
            if (!validPin)
            {
                return;
            }
            if (PinsDictionary.ContainsKey(currentPin.Number))
            {
                throw new ProjectExtractorException("Pin already defined", $"pin {currentPin.Number} on component {m_reference}");
            }

            PinsDictionary.Add(currentPin.Number, currentPin);
        }

        public override string ToString() => m_reference;
    }
}
