/*
 * Builds the default catalogue of configurable test-run messages. Three single-string items hold
 * the overall passed, failed and stopped messages, and two two-string items hold the text placed
 * before and after a test name when a test passes or fails. Each sub-item pairs a caption, an
 * Id/Text entry and a second text value. The three overall messages take both text values from the
 * Resources class, while the per-test texts are literals.
 */
using System.Collections.Generic;
using MELMELIA.AppsCommon.Properties;
using MELMELIA.Common;

namespace MELMELIA.AppsCommon.BusinessLayer.Localisation
{
    public static class DefinedOutputStrings
    {
        /// <summary>
        /// Every read builds a new list with new items, so a caller can edit the list it receives
        /// without changing what later reads return.
        /// </summary>
        public static List<DefinedOutputStringItem> Values
        {
            get
            {
                // The pre-test-name texts start empty, and the post-test-name texts start with a
                // space, so that they are kept apart from a test name they follow.
                var defaultOutputStrings = new List<DefinedOutputStringItem>()
                {
                    new DefinedOutputStringItem("Testing Passed",
                        "The text printed at the end of testing if all tests pass.",
                        new DefinedOutputStringSubItem("Text: ",
                            new DefinedOutputString
                            {
                                Id = "Message_Testing_Passed",
                                Text = Resources.Message_Testing_Passed,
                            },
                            Resources.Message_Testing_Passed)),

                    new DefinedOutputStringItem("Testing Failed",
                        "The text printed at the end of testing if one or more tests fail.",
                        new DefinedOutputStringSubItem("Text: ",
                            new DefinedOutputString
                            {
                                Id = "Message_Testing_Failed",
                                Text = Resources.Message_Testing_Failed
                            },
                            Resources.Message_Testing_Failed)),

                    new DefinedOutputStringItem("Testing Stopped",
                        "The text printed if testing is stopped before it completes.",
                        new DefinedOutputStringSubItem("Text: ",
                            new DefinedOutputString
                            {
                                Id = "Message_Testing_Stopped",
                                Text = Resources.Message_Testing_Stopped,
                            },
                            Resources.Message_Testing_Stopped)),

                    new DefinedOutputStringItem("Individual Test Passed",
                        "When a test passes, text can be printed before and/or after the test name",
                        new DefinedOutputStringSubItem("Text: ",
                            new DefinedOutputString
                            {
                                Id = "PreTestName_Passed",
                                Text = ""
                            },
                            ""),
                        new DefinedOutputStringSubItem("",
                            new DefinedOutputString
                            {
                                Id = "PostTestName_Passed",
                                Text = " passed"
                            },
                            " passed")),

                    new DefinedOutputStringItem("Individual Test Failed",
                        "When a test fails, text can be printed before and/or after the test name",
                        new DefinedOutputStringSubItem("Text: ",
                            new DefinedOutputString
                            {
                                Id = "PreTestName_Failed",
                                Text = ""
                            },
                            ""),
                        new DefinedOutputStringSubItem("",
                            new DefinedOutputString
                            {
                                Id = "PostTestName_Failed",
                                Text = " failed"
                            },
                            " failed"))
                };

                // The list is not cached, so the Resources properties are read again on every
                // access.
                return defaultOutputStrings;
            }
        }
    }
}
