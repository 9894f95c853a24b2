/*
 * Typed fault exception for invalid parameters; the string constructor always uses the
 * checking-parameters operation.
 */
namespace PartCatalog.Contracts.Fault
{
    public class ParameterFaultException : BaseFaultException<ParameterFault>
    {
        public ParameterFaultException(string message) : base(new ParameterFault(message, Constants.InvalidParameter))
        {
        }

        public ParameterFaultException(ParameterFault fault)
            : base(fault)
        {
        }

        /// <summary>
        /// Returns only the fault message, or an empty string when Detail is null, leaving out the
        /// exception type and stack trace.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}", Detail == null ? string.Empty : Detail.Message);
        }
    }
}
