using MELMELIA.NetClasses;

namespace MELMELIA.Bsdl.Validation
{
    internal partial class OpcodeValidator
    {
        /// <summary>
        /// The instructions 1149.1-2013 added come in groups: a description that defines one
        /// instruction of a group must define the others too (the clamp-hold group with the test
        /// mode persistence status, and the initialization group). Only checked in strict mode
        /// for 2013 descriptions.
        /// </summary>
        private void Check2013Instructions()
        {
            if (!Strict || !Data.Spec.Is2013OrLater())
            {
                return;
            }

            CheckInstructionsDefinedTogether(
                new[] { NCInstruction.CLAMP_HOLD, NCInstruction.CLAMP_RELEASE, NCInstruction.TMP_STATUS },
                "1149.1-2013 8.1.1");
            CheckInstructionsDefinedTogether(
                new[] { NCInstruction.INIT_SETUP, NCInstruction.INIT_RUN },
                "1149.1-2013 8.1.1");
        }
    }
}
