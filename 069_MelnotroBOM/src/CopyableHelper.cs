using System;
using System.Linq;

namespace Melnotro.BOM
{
    /// <summary>
    /// Helpers for ICopyable; AsCopyable uses a hard cast and throws when the object does not
    /// implement ICopyable of its own type.
    /// </summary>
    public static class CopyableHelper
    {
        public static bool IsCopyable<T>(this T obj)
        {
            return obj is ICopyable<T>;
        }

        public static ICopyable<T> AsCopyable<T>(this T obj)
        {
            return (ICopyable<T>)obj;
        }

        /// <summary>
        /// Updates the object to the given value, if it is different from current value.
        /// </summary>
        /// <typeparam name="T"> Type being updated. </typeparam>
        /// <param name="dstObj"> Object being updated. </param>
        /// <param name="srcObj"> Object used as update source. </param>
        /// <returns> True if the value was updated, i.e. there was some difference between the objects,
        /// false, if the objects were the same. </returns>
        /// <remarks>Function uses Equals() to compare objects, and Assign() to perform a copy.</remarks>
        public static bool AssignIfNotEqual<T>(this ICopyable<T> dstObj, T srcObj)
        {
            // Casting back to T requires the implementing object to also be a T; a null srcObj
            // compares as different and is passed to Assign.
            var different = !((T)dstObj).Equals(srcObj);
            if (different)
            {
                // Assign runs only on a difference, so unchanged objects never see a write and the
                // return value can drive change notifications.
                dstObj.Assign(srcObj);
            }
            return different;
        }
    }
}
