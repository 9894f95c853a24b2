/*
 * Lets callers take the results of the per-device queries on ITargetJtagDeviceQuery as return
 * values or in IntValueBuilder variables, by forwarding to the overloads that write through ref
 * IntValue. deviceRef, and instruction where present, are passed on unchanged. Outputs declared as
 * IntValue go straight to the forwarded call. Each builder output is served by a default IntValue
 * local whose value is cast and assigned to the builder after the call returns, so the builder's
 * earlier contents are never read.
 */
namespace MELMELIA.XJEase.Target
{
    using global::MELMELIA.Common.XJInteger;
    using JetBrains.Annotations;

    /// <summary>
    /// Extensions of ITargetJtagDeviceQuery interface.
    /// </summary>
	[PublicAPI]
    public static class ITargetJtagDeviceQueryExtensions
    {
        /// <summary>
        /// The seven GetIdcode forms cover every mix of IntValue and IntValueBuilder for mask, code
        /// and hasCode except all three IntValue, which is the form they forward to. There is no
        /// return-value form for GetIdcode.
        /// </summary>
        public static void GetIdcode([NotNull] this ITargetJtagDeviceQuery @this, StringValue deviceRef, [NotNull] ref IntValue mask, [NotNull] ref IntValue code, [NotNull] ref IntValueBuilder hasCode)
        {
            IntValue hasCodeLocal = default(IntValue);
            @this.GetIdcode(deviceRef, ref mask, ref code, ref hasCodeLocal);
            hasCode = (IntValueBuilder)hasCodeLocal;
        }

        public static void GetIdcode([NotNull] this ITargetJtagDeviceQuery @this, StringValue deviceRef, [NotNull] ref IntValue mask, [NotNull] ref IntValueBuilder code, [NotNull] ref IntValue hasCode)
        {
            IntValue codeLocal = default(IntValue);
            @this.GetIdcode(deviceRef, ref mask, ref codeLocal, ref hasCode);
            code = (IntValueBuilder)codeLocal;
        }

        /// <summary>
        /// Here mask is filled in place, and code then hasCode are assigned from their locals once
        /// the call returns; if the call throws, both builders keep their earlier values.
        /// </summary>
        public static void GetIdcode([NotNull] this ITargetJtagDeviceQuery @this, StringValue deviceRef, [NotNull] ref IntValue mask, [NotNull] ref IntValueBuilder code, [NotNull] ref IntValueBuilder hasCode)
        {
            IntValue codeLocal = default(IntValue);
            IntValue hasCodeLocal = default(IntValue);
            @this.GetIdcode(deviceRef, ref mask, ref codeLocal, ref hasCodeLocal);
            code = (IntValueBuilder)codeLocal;
            hasCode = (IntValueBuilder)hasCodeLocal;
        }

        public static void GetIdcode([NotNull] this ITargetJtagDeviceQuery @this, StringValue deviceRef, [NotNull] ref IntValueBuilder mask, [NotNull] ref IntValue code, [NotNull] ref IntValue hasCode)
        {
            IntValue maskLocal = default(IntValue);
            @this.GetIdcode(deviceRef, ref maskLocal, ref code, ref hasCode);
            mask = (IntValueBuilder)maskLocal;
        }

        public static void GetIdcode([NotNull] this ITargetJtagDeviceQuery @this, StringValue deviceRef, [NotNull] ref IntValueBuilder mask, [NotNull] ref IntValue code, [NotNull] ref IntValueBuilder hasCode)
        {
            IntValue maskLocal = default(IntValue);
            IntValue hasCodeLocal = default(IntValue);
            @this.GetIdcode(deviceRef, ref maskLocal, ref code, ref hasCodeLocal);
            mask = (IntValueBuilder)maskLocal;
            hasCode = (IntValueBuilder)hasCodeLocal;
        }

        public static void GetIdcode([NotNull] this ITargetJtagDeviceQuery @this, StringValue deviceRef, [NotNull] ref IntValueBuilder mask, [NotNull] ref IntValueBuilder code, [NotNull] ref IntValue hasCode)
        {
            IntValue maskLocal = default(IntValue);
            IntValue codeLocal = default(IntValue);
            @this.GetIdcode(deviceRef, ref maskLocal, ref codeLocal, ref hasCode);
            mask = (IntValueBuilder)maskLocal;
            code = (IntValueBuilder)codeLocal;
        }

        /// <summary>
        /// All three outputs start from default locals, so nothing the caller held reaches the
        /// target.
        /// </summary>
        public static void GetIdcode([NotNull] this ITargetJtagDeviceQuery @this, StringValue deviceRef, [NotNull] ref IntValueBuilder mask, [NotNull] ref IntValueBuilder code, [NotNull] ref IntValueBuilder hasCode)
        {
            IntValue maskLocal = default(IntValue);
            IntValue codeLocal = default(IntValue);
            IntValue hasCodeLocal = default(IntValue);
            @this.GetIdcode(deviceRef, ref maskLocal, ref codeLocal, ref hasCodeLocal);
            mask = (IntValueBuilder)maskLocal;
            code = (IntValueBuilder)codeLocal;
            hasCode = (IntValueBuilder)hasCodeLocal;
        }
        /// <summary>
        /// The GetIrCapture forms follow the same scheme for mask and capture: three mixes with at
        /// least one builder, each forwarding to the overload that takes two ref IntValue
        /// arguments.
        /// </summary>
        public static void GetIrCapture([NotNull] this ITargetJtagDeviceQuery @this, StringValue deviceRef, [NotNull] ref IntValue mask, [NotNull] ref IntValueBuilder capture)
        {
            IntValue captureLocal = default(IntValue);
            @this.GetIrCapture(deviceRef, ref mask, ref captureLocal);
            capture = (IntValueBuilder)captureLocal;
        }

        public static void GetIrCapture([NotNull] this ITargetJtagDeviceQuery @this, StringValue deviceRef, [NotNull] ref IntValueBuilder mask, [NotNull] ref IntValue capture)
        {
            IntValue maskLocal = default(IntValue);
            @this.GetIrCapture(deviceRef, ref maskLocal, ref capture);
            mask = (IntValueBuilder)maskLocal;
        }

        public static void GetIrCapture([NotNull] this ITargetJtagDeviceQuery @this, StringValue deviceRef, [NotNull] ref IntValueBuilder mask, [NotNull] ref IntValueBuilder capture)
        {
            IntValue maskLocal = default(IntValue);
            IntValue captureLocal = default(IntValue);
            @this.GetIrCapture(deviceRef, ref maskLocal, ref captureLocal);
            mask = (IntValueBuilder)maskLocal;
            capture = (IntValueBuilder)captureLocal;
        }
        /// <summary>
        /// Returns the length the forwarded call writes for deviceRef, or default(IntValue) if it
        /// writes nothing; the builder form below uses the same local-then-assign flow.
        /// </summary>
        public static IntValue GetIrLength([NotNull] this ITargetJtagDeviceQuery @this, StringValue deviceRef)
        {
            IntValue result = default(IntValue);
            @this.GetIrLength(deviceRef, ref result);
            return result;
        }

        public static void GetIrLength([NotNull] this ITargetJtagDeviceQuery @this, StringValue deviceRef, [NotNull] ref IntValueBuilder length)
        {
            IntValue lengthLocal = default(IntValue);
            @this.GetIrLength(deviceRef, ref lengthLocal);
            length = (IntValueBuilder)lengthLocal;
        }
        /// <summary>
        /// deviceRef and instruction are passed on as given, and the IntValue the forwarded call
        /// writes is returned.
        /// </summary>
        public static IntValue GetOpcode([NotNull] this ITargetJtagDeviceQuery @this, StringValue deviceRef, StringValue instruction)
        {
            IntValue result = default(IntValue);
            @this.GetOpcode(deviceRef, instruction, ref result);
            return result;
        }

        public static void GetOpcode([NotNull] this ITargetJtagDeviceQuery @this, StringValue deviceRef, StringValue instruction, [NotNull] ref IntValueBuilder opcode)
        {
            IntValue opcodeLocal = default(IntValue);
            @this.GetOpcode(deviceRef, instruction, ref opcodeLocal);
            opcode = (IntValueBuilder)opcodeLocal;
        }
        /// <summary>
        /// The answer comes back as an IntValue exactly as the forwarded call writes it; no
        /// conversion to bool happens here.
        /// </summary>
        public static IntValue IsInstructionSupported([NotNull] this ITargetJtagDeviceQuery @this, StringValue deviceRef, StringValue instruction)
        {
            IntValue result = default(IntValue);
            @this.IsInstructionSupported(deviceRef, instruction, ref result);
            return result;
        }

        /// <summary>
        /// As with the other builder forms, the caller's existing builder is replaced only after
        /// the forwarded call returns without throwing.
        /// </summary>
        public static void IsInstructionSupported([NotNull] this ITargetJtagDeviceQuery @this, StringValue deviceRef, StringValue instruction, [NotNull] ref IntValueBuilder result)
        {
            IntValue resultLocal = default(IntValue);
            @this.IsInstructionSupported(deviceRef, instruction, ref resultLocal);
            result = (IntValueBuilder)resultLocal;
        }
    }
}
