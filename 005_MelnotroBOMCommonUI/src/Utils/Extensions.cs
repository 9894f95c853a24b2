using System.Collections.Generic;
using System.Threading;
using System.Windows.Threading;
using Melnotro.Controls.Wpf;

namespace Melnotro.BOM.Common.UI.Utils
{
    public static class Extensions
    {
        /// <summary>
        /// False for non-STA threads and for threads without a dispatcher. CheckAccess is also
        /// false unless this is called on the given thread itself.
        /// </summary>
        public static bool GetIsAppUiThread(this Thread thread)
        {
            if (thread.GetApartmentState() != ApartmentState.STA)
                return false;

            var dispatcher = Dispatcher.FromThread(thread);
            return dispatcher?.CheckAccess() ?? false;
        }

        /// <summary>
        /// Assigns a bulk of grouped items to the collection sending a single change notification when completed.
        /// </summary>
        /// <param name="collection"></param>
        /// <param name="items"></param>
        public static void AssignBulk<T>(this ObservableCollectionEx<T> collection, IEnumerable<T> items)
        {
            // Clear and AddRange run inside the suppression block, so listeners get one
            // notification when it is disposed instead of one per item.
            using (collection.DeclareSuppressChangeEventsBlock())
            {
                collection.Clear();
                collection.AddRange(items);
            }
        }
    }
}
