/*
 * Checks a captured Instruction Register value against the capture patterns declared in each
 * component's BSDL. It first requires the capture width to equal the sum of all instruction
 * lengths. It then slices one field per device and compares that field with the device's declared
 * capture. Problems are reported through the optional warning callback, and matches are reported
 * only in verbose mode. A null callback silently drops its messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.NetClasses;

namespace MELMELIA.Common
{
    using XJInteger;

    public class IrCaptureChecker
    {
        public IrCaptureChecker(IEnumerable<ComponentBsdlInfo> componentBsdls, Action<string> outputText = null, Action<string> outputWarning = null)
        {
            m_bsdls = componentBsdls.ToArray();
            m_outputText = outputText;
            m_outputWarning = outputWarning;
        } // IrCaptureChecker

        public bool CheckAgainst(IntValue irCapture, bool verbose = false)
        {
            var totalIrLen = (uint)m_bsdls.Sum(c => (long)c.InstructionLen);

            // The whole-chain length is checked first, because the per-device slicing below relies
            // on the widths adding up.
            if (totalIrLen != irCapture.Width)
            {
                OutputWarning(string.Format("Incorrect Instruction Register capture length: expected {0} found {1}", totalIrLen, irCapture.ValueWidth));
                return false;
            } // if

            bool errors = false;

            // Goes on past value mismatches so every device is reported. A non-positive length
            // stops the check, since no slice could be taken.
            for (int i = 1; i <= m_bsdls.Length; i++)
            {
                var bsdl = m_bsdls[i - 1];
                int instLen = (int)bsdl.InstructionLen;
                int irCaptureLen = (int)bsdl.IrCapture.Width;
                if (instLen <= 0 || irCaptureLen <= 0)
                {
                    OutputWarning(string.Format("Error comparing Instruction Register capture value for Device {0}. Cannot continue check", i));
                    return false;
                } // if

                // The offset shrinks before slicing. Example: lengths 4 then 6 give a total of 10,
                // so device 1 is selected at offset 6 with length 4 and device 2 at offset 0 with
                // length 6.
                totalIrLen -= bsdl.InstructionLen;
                var cap = irCapture.Select(totalIrLen, bsdl.InstructionLen);

                // A BSDL whose capture width differs from its instruction length is reported
                // without comparing values.
                if (irCaptureLen != instLen)
                {
                    OutputWarning(string.Format("Instruction capture length in BSDL file for device {0} does not match the instruction length", i) + sp(irCaptureLen, "INSTRUCTION_CAPTURE") + sp(instLen, "INSTRUCTION_LENGTH"));
                    errors = true;
                }
                else if (!bsdl.IrCapture.Equals(cap))
                {
                    OutputWarning(string.Format("Instruction Register capture value for Device {0} didn't match: expected {1}, found {2}", i, bsdl.IrCapture, cap.ToString(2)));
                    errors = true;
                }
                else if (verbose)
                {
                    OutputText(string.Format("Instruction Register capture value for Device {0} matches", i));
                } // if
            } // for

            return !errors;
        } // CheckAgainst

        void OutputText(string text)
        {
            m_outputText?.Invoke(text);
        } // OutputText

        void OutputWarning(string warning)
        {
            m_outputWarning?.Invoke(warning);
        } // OutputWarning

        /// <summary>
        /// Example: sp(1, "INSTRUCTION_LENGTH") gives a new line, a tab, then "INSTRUCTION_LENGTH
        /// is 1 bit". Any other count adds "bits".
        /// </summary>
        internal static string sp(int bits, string label)
        {
            return string.Format("\n\t{0} is {1} bit{2}", label, bits, (bits != 1 ? "s" : ""));
        } // sp

        // Fields

        private readonly ComponentBsdlInfo[] m_bsdls;
        private readonly Action<string> m_outputText;
        private readonly Action<string> m_outputWarning;
    } // class IrCaptureChecker
}
