/*
 * Pairs a pin record status with display text and a hint; equality and hashing use Status alone.
 */
namespace FPGA.PinMapper.ViewModel
{
    public struct PinRecordStatusDetails
    {
        public PinRecordStatusDetails(PinRecordStatus status, string caption, string hint)
        {
            Status = status;
            Caption = caption;
            Hint = hint;
        }

        public PinRecordStatus Status { get; }

        public string Caption { get; }

        public string Hint { get; }

        public static bool operator == (PinRecordStatusDetails left, PinRecordStatusDetails right)
        {
            return left.Equals(right);
        }

        public static bool operator != (PinRecordStatusDetails left, PinRecordStatusDetails right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Compares against a bare status through Equals(object), so the details equal any
        /// PinRecordStatus with the same value.
        /// </summary>
        public static bool operator == (PinRecordStatusDetails left, PinRecordStatus right)
        {
            return left.Equals(right);
        }

        public static bool operator != (PinRecordStatusDetails left, PinRecordStatus right)
        {
            return !(left == right);
        }

        public override string ToString() => Caption;

        /// <summary>
        /// Caption and Hint are ignored, so two details with the same Status but different captions
        /// are equal. GetHashCode uses only Status to match.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is PinRecordStatusDetails)
            {
                return ((PinRecordStatusDetails)obj).Status == Status;
            }

            return obj is PinRecordStatus && (PinRecordStatus)obj == Status;
        }

        public override int GetHashCode() => Status.GetHashCode();
    }
}
