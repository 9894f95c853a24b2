using System;

namespace MELMELIA.Common.XJInteger
{
    public partial struct IntValue
    {
        /// <summary>A date and time as XJEase holds it (see <see cref="XJEaseDateFormat"/>), so Format can print its date parts.</summary>
        public IntValue(DateTime dateTime)
            : this(XJEaseDateFormat.Encode(dateTime))
        {
        }
    }
}
