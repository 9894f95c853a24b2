/*
 * General output options serialized as GeneralOptionsInfo; a new instance always shows the summary
 * and turns on test duration and detailed output, and Clone copies all three values.
 */
using System.Xml.Serialization;
using MELMELIA.Common;

namespace MELMELIA.ProjectClasses
{
    [XmlType("GeneralOptionsInfo")]
    public class TestOutputInfo
    {
        public ConditionalDecision ShowSummary { get; set; }

        public bool ShowTestDuration { get; set; }

        public bool DetailedOutput { get; set; }

        public TestOutputInfo()
        {
            ShowSummary = ConditionalDecision.Always;
            ShowTestDuration = true;
            DetailedOutput = true;
        }

        public TestOutputInfo Clone()
        {
            return (TestOutputInfo)this.MemberwiseClone();
        }
    }
}
