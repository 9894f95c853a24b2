/*
 * Top-level runner settings of a project serialized as XML: circuit description, failure handling,
 * and the runtime, logging, serial number, test list, output, fault dictionary and privilege
 * sections plus a list of disabled variants. The constructor creates every section so a new
 * instance has none null, and Clone copies most sections with their own Clone methods.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using MELMELIA.ProjectClasses.Runner;

namespace MELMELIA.ProjectClasses
{
    [XmlRoot]
    public class RunnerProjectInfo : FutureProofSerializationBase
    {
        /// <summary>
        /// These are the characters Windows forbids in file names; the setter replaces each with
        /// '_', so "A/B:1" is stored as "A_B_1".
        /// </summary>
        private static readonly char[] InvalidDescriptionChars = { '\\', '/', ':', '*', '?', '"', '<', '>', '|' };
        private string m_circuitDescription;

        public string CircuitDescription
        {
            get => m_circuitDescription;
            set
            {
                foreach (var c in InvalidDescriptionChars)
                {
                    value = value.Replace(c, '_');
                }
                m_circuitDescription = value;
            }
        }

        /// <summary>
        /// Set whether XJRunner should continue the current test once one has failed.
        /// True- XJRunner will continue running through the test list regardless of individual test failures.
        /// False- XJRunner will stop running immediately as a test fails.
        /// NOTE: In all cases the parent test groups of a failed test will stop.
        /// </summary>
        [DefaultValue(false)]
        public bool ContinueOnTestFailure { get; set; }

        [XmlElement("Runtime")]
        public RuntimeInfo RuntimeInfo { get; set; }

        [XmlElement("Logging")]
        public LoggingInfo LogFileInfo { get; set; }

        [XmlElement("SerialNumbers")]
        public SerialNumbersInfo SerialsInfo { get; set; }

        [XmlElement("Tests")]
        public TestListInfo TestListInfo { get; set; }

        [XmlElement("GeneralOptions")]
        public TestOutputInfo Output { get; set; }

        public FaultDictionary FaultDictionary { get; set; }

        public Privileges Privileges { get; set; }

        /// <summary>
        /// XmlSerializer calls this by naming convention, so the DisabledVariants element is
        /// written only when the list has items.
        /// </summary>
        public bool ShouldSerializeDisabledVariants()
        {
            return DisabledVariants?.Count > 0;
        }
        [XmlArray("DisabledVariants")]
        public List<string> DisabledVariants { get; set; } = new List<string>();

        public RunnerProjectInfo()
        {
            // Goes through the setter, so even the default description is sanitised.
            CircuitDescription = "New Project";
            RuntimeInfo = new RuntimeInfo();
            LogFileInfo = new LoggingInfo();
            SerialsInfo = new SerialNumbersInfo();
            TestListInfo = new TestListInfo();
            Output = new TestOutputInfo();
            FaultDictionary = new FaultDictionary();
            Privileges = new Privileges();
        }

        public RunnerProjectInfo Clone()
        {
            // MemberwiseClone copies value and string members; Output and FaultDictionary keep the
            // references it copied, while the other sections and the variants list are replaced
            // with new copies.
            var runnerProjectInfo = (RunnerProjectInfo)MemberwiseClone();
            runnerProjectInfo.RuntimeInfo = RuntimeInfo.Clone();
            runnerProjectInfo.LogFileInfo = LogFileInfo.Clone();
            runnerProjectInfo.SerialsInfo = SerialsInfo.Clone();
            runnerProjectInfo.TestListInfo = TestListInfo.Clone();
            runnerProjectInfo.Privileges = Privileges.Clone();
            runnerProjectInfo.DisabledVariants = DisabledVariants.ToList();
            return runnerProjectInfo;
        }
    }
}
