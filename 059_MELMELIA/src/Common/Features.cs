/*
 * Reads the Features.conf XML file from the application data folder into a process-wide set of
 * named switchable features, each with its arguments. FeatureConfParser turns each Feature element
 * into a SwitchableFeature, combining its Enabled flag with a Version list that is matched against
 * the running version's family. Features builds its singleton lazily on first use of Instance,
 * keeps only the enabled features from the file, and lets callers query or switch features by name
 * through IsEnabled. When a new AppDomain is created, the current features are carried into it, so
 * its singleton starts from them instead of from the file.
 */
namespace MELMELIA.Common
{
    using Collections;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Xml.Linq;

    internal class FeatureConfParser
    {
        /// <summary>
        /// Sentinel meaning any version; it is produced by "*" or by a missing Version attribute,
        /// and is tested before any family comparison.
        /// </summary>
        private static readonly Version AllVersions = new Version(int.MaxValue, int.MaxValue);

        private readonly string m_filename;
        private readonly Version m_thisVersion;

        /// <summary>
        /// With no version given, MelmeliaVersion.Current is used.
        /// </summary>
        public FeatureConfParser(string filename, Version version = null)
        {
            m_filename = filename;
            m_thisVersion = version ?? MelmeliaVersion.Current;
        }

        /// <summary>
        /// The XML is loaded and the root is checked eagerly, but ParseCore is an iterator, so
        /// errors in individual Feature elements only surface while the result is being enumerated.
        /// </summary>
        public IEnumerable<SwitchableFeature> Parse()
        {
            XDocument doc = ReadXml();
            XElement root = doc.Root;
            if (root.Name != "Features")
                throw MakeParseException("Invalid root element: " + root.Name, (Exception)null);
            return ParseCore(root);
        }

        private IEnumerable<SwitchableFeature> ParseCore(XElement features)
        {
            var featureElements = features.Elements("Feature");
            foreach (var feature in featureElements)
            {
                var name = feature.GetAttributeValue("Name");
                // A Feature without a Name is a parse error; it is not skipped.
                if (name == null)
                    throw MakeParseException("Feature element without a name");

                var enabled = IsFeatureEnabled(feature);

                yield return new SwitchableFeature(name, enabled, ParseArguments(feature));
            }
        }

        /// <summary>
        /// A feature is enabled only if its Enabled attribute allows it and one of its listed
        /// versions applies; e.g. Enabled="true" Version="5.1, 5.2" is enabled when IsSameFamily
        /// matches 5.2 against the running version.
        /// </summary>
        private bool IsFeatureEnabled(XElement feature)
        {
            var enabled = GetEnabledAttribute(feature);
            var versions = GetEnabledVersions(feature);
            return enabled && IsEnabledForVersion(versions, m_thisVersion);
        }

        /// <summary>
        /// A missing Enabled attribute means true; any value that bool.TryParse rejects, such as
        /// "yes", is an error.
        /// </summary>
        private bool GetEnabledAttribute(XElement feature)
        {
            var enabled = feature.GetAttributeValue("Enabled");
            if (enabled == null)
                return true;
            bool rc;
            if (bool.TryParse(enabled, out rc))
                return rc;
            throw MakeParseException("Invalid Enabled value: '" + enabled + "'");
        }

        /// <summary>
        /// The Version attribute is a comma-separated list whose entries are trimmed and parsed
        /// separately, so one bad entry fails the whole feature.
        /// </summary>
        private Version[] GetEnabledVersions(XElement feature)
        {
            var list = feature.GetAttributeValue("Version");
            if (list == null)
                return new[] { AllVersions };
            return list.Split(',').Select(v => ParseFamilyVersion(v.Trim())).ToArray();
        }

        private bool IsEnabledForVersion(Version[] enabledVersions, Version thisVersion)
        {
            return enabledVersions.Any(v => v == AllVersions || IsSameFamily(v));

            bool IsSameFamily(Version family) => (family.IsSameFamily(thisVersion));
        }

        /// <summary>
        /// Accepts "*" or a two-part version such as "5.2", which must pass both the regex and
        /// Version.TryParse; "5" or "5.2.1" throws.
        /// </summary>
        private Version ParseFamilyVersion(string value)
        {
            if (value == "*")
                return AllVersions;

            Match match = Regex.Match(value, @"^(\d+).(\d+)$");
            Version version;
            if (match.Success && Version.TryParse(value, out version))
                return version;

            throw MakeParseException("Invalid family version: '{0}'", value);
        }

        /// <summary>
        /// A missing Arguments element gives ArgumentCollection.Empty; otherwise each Argument
        /// child becomes a name/value pair.
        /// </summary>
        private ArgumentCollection ParseArguments(XElement feature)
        {
            var arguments = feature.Element("Arguments");
            if (arguments == null)
                return ArgumentCollection.Empty;

            var nameValuePairs = arguments.Elements("Argument").Select(a => ParseArgument(feature, a));

            return new ArgumentCollection(nameValuePairs);
        }

        /// <summary>
        /// Name is required, and its absence is reported together with the owning feature's name;
        /// Value is read with an empty-string default.
        /// </summary>
        private ArgumentPair ParseArgument(XElement feature, XElement argument)
        {
            var name = argument.GetAttributeValue("Name");
            if (name == null)
                throw MakeParseException("Argument with missing name for feature {0}", feature.Attribute("Name").Value);

            var value = argument.GetAttributeValue("Value", "");
            return new ArgumentPair(name, value);
        }

        /// <summary>
        /// XML and I/O failures are rewrapped as ParseException with the file location; other
        /// exceptions pass through unchanged.
        /// </summary>
        private XDocument ReadXml()
        {
            try
            {
                return XDocument.Load(m_filename);
            }
            catch (System.Xml.XmlException e)
            {
                throw MakeParseException(e.Message, e);
            }
            catch (IOException e)
            {
                throw MakeParseException(e.Message, e);
            }
        }

        /// <summary>
        /// Every parse failure ends here by throwing a ParseException that carries the conf file's
        /// location, the message and any inner exception.
        /// </summary>
        private ParseException MakeParseException(string message, Exception inner = null)
        {
            throw new ParseException(new FileLocation(m_filename), message, inner);
        }
        /// <summary>
        /// Formats the message with args and attaches no inner exception; the (Exception)null cast
        /// selects the other overload instead of this params one.
        /// </summary>
        private ParseException MakeParseException(string format, params object[] args)
        {
            return MakeParseException(string.Format(format, args), (Exception)null);
        }
    }

    public sealed class Features
    {
        /// <summary>
        /// Not readonly, because FeaturesTeleporter replaces it in a new AppDomain to seed that
        /// domain with the parent's features.
        /// </summary>
        private static Lazy<Features> m_singleton;
        /// <summary>
        /// Holds only the features loaded as enabled plus any set through IsEnabled; a name missing
        /// here reads as disabled.
        /// </summary>
        private readonly Dictionary<string, SwitchableFeature> m_features = new Dictionary<string, SwitchableFeature>();

        /// <summary>
        /// The singleton is lazy, so the conf file is read on first use of Instance, not when the
        /// type initialises.
        /// </summary>
        static Features()
        {
            m_singleton = new Lazy<Features>(() => new Features());
            Initialisation.AppDomainCreated += AppDomainCreated;
        }

        /// <summary>
        /// Load errors are written to the error output instead of thrown, which leaves the instance
        /// with no features; a missing file likewise gives no features.
        /// </summary>
        private Features()
        {
            if (m_features.Count > 0)
            {
                return;
            }

            try
            {
                string confFile = Path.Combine(SystemFolders.MelmeliaAppData, "Features.conf");
                if (!File.Exists(confFile))
                {
                    return;
                }

                var parser = new FeatureConfParser(confFile);
                // debugOutput prints each parsed feature's state to the debug output.
                SetFeatures(parser.Parse(), debugOutput: true);
            }
            catch (Exception e)
            {
                OutputSource.Error.WriteLine("Failed to parse features.conf: " + e.Message);
                OutputSource.Error.WriteLine(e.Dump());
            }
        }

        /// <summary>
        /// Called only from FeaturesTeleporter: it seeds a new domain's instance with the parent's
        /// features and prints nothing.
        /// </summary>
        private Features(IEnumerable<SwitchableFeature> features)
        {
            SetFeatures(features, debugOutput: false);
        }

        public static Features Instance => m_singleton.Value;

        public DictionaryProperty<string, SwitchableFeature> All => m_features.ToProperty();

        /// <summary>
        /// Each access builds an IndexedProperty over local functions that read and write
        /// m_features. Setting an unknown name adds a new feature with no arguments, so entries set
        /// here can be disabled ones.
        /// </summary>
        public IndexedProperty<string, bool> IsEnabled
        {
            get
            {
                return new IndexedProperty<string, bool>(GetIsEnabled, SetIsEnabled);
                bool GetIsEnabled(string name) => m_features.TryGetValue(name, out SwitchableFeature f) && f.Enabled;
                void SetIsEnabled(string name, bool enabled)
                {
                    // The new state is printed on every set, even when it is unchanged.
                    PrintFeature(name, enabled);
                    if (m_features.TryGetValue(name, out SwitchableFeature f))
                    {
                        f.Enabled = enabled;
                        return;
                    }
                    m_features[name] = new SwitchableFeature(name, enabled, new ArgumentCollection());
                }
            }
        }

        /// <summary>
        /// Runs for each created AppDomain: the teleporter is built in the new domain with this
        /// domain's feature values, and reading Instance here first forces this domain's own
        /// features to load.
        /// </summary>
        private static void AppDomainCreated(object sender, AppDomainCreatedEventArgs e)
        {
            e.AppDomain.CreateInstanceAndUnwrap<FeaturesTeleporter>(Instance.m_features.Values);
        }

        /// <summary>
        /// ToList runs the lazy parser fully after the clear, so a parse error leaves the
        /// dictionary empty rather than half filled. Disabled features are dropped, because lookups
        /// already treat absent names as disabled.
        /// </summary>
        private void SetFeatures(IEnumerable<SwitchableFeature> features, bool debugOutput)
        {
            m_features.Clear();
            foreach (var feature in features.ToList())
            {
                if (debugOutput)
                    PrintFeature(feature.Name, feature.Enabled);

                if (feature.Enabled)
                    m_features[feature.Name] = feature;
            }
        }

        private void PrintFeature(string name, bool enabled)
        {
            OutputSource.Debug.WriteLine("Feature {0}: {1}", name, enabled ? "enabled" : "disabled");
        }

        /// <summary>
        /// Its constructor runs in the target AppDomain, where it replaces that domain's singleton
        /// so the first Instance there is built from the passed features instead of from the conf
        /// file.
        /// </summary>
        private class FeaturesTeleporter : MarshalByRefObject
        {
            public FeaturesTeleporter(IEnumerable<SwitchableFeature> features)
            {
                m_singleton = new Lazy<Features>(() => new Features(features));
            }
        }
    }
}
