/*
 * Downloads images from URLs in the background and keeps the download tasks in a bounded, shared
 * cache, so repeated requests for one address reuse a single download. Callers either await the
 * task, or use the callback overload, which returns the image at once if it is ready and otherwise
 * signals later so the caller can ask again. The dictionary and the queue are shared static state.
 * Each new entry goes into both, and once the queue passes its limit a background cleanup evicts
 * the oldest entries in insertion order.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Melnotro.Sdk.DxpAppServer;

namespace Melnotro.SupplyChain.Views
{
    public static class CachedImages
    {
        /// <summary>
        /// Keyed by the absolute URI string. Storing the task rather than the image lets callers
        /// that find an entry share a download still in progress.
        /// </summary>
        private static readonly ConcurrentDictionary<string, Task<ImageSource>> cachedImages =
            new ConcurrentDictionary<string, Task<ImageSource>>();

        private static readonly ConcurrentQueue<Uri> queue = new ConcurrentQueue<Uri>();

        private const int LimitItems = 100;

        private const int Threshold = 20;

        private const int CleanupToItems = 80;

        private static readonly Task<ImageSource> noImageTask = Task.FromResult<ImageSource>(null);

        public static ImageSource FromUrlAsync(Uri uri, Action onComplete)
        {
            if (uri == null)
            {
                return null;
            }

            // If the task is still running, this returns null now and invokes the callback when it
            // finishes; calling again then returns the cached result.
            var t = FromUrlAsync(uri);
            if (t.IsCompleted)
            {
                return t.Result;
            }
            else
            {
                t.ContinueWith(x => onComplete());
                return null;
            }
        }

        public static Task<ImageSource> FromUrlAsync(Uri uri)
        {
            if (uri == null)
            {
                return noImageTask;
            }

            Task<ImageSource> value;
            if (!cachedImages.TryGetValue(uri.AbsoluteUri, out value))
            {
                value = DownloadAsync(uri);
                AddToCache(uri, value);
            }

            return value;
        }

        private static async Task<ImageSource> DownloadAsync(Uri uri)
        {
            try
            {
                // Reading runs on a pool thread, and ConfigureAwait(true) resumes on the captured
                // context, where the image is built. Every exception is caught below, so the task
                // never faults and a failed address caches null until it is evicted.
                var ms = await Task.Run(() => ReadStream(uri)).ConfigureAwait(true);
                // Writing left the position at the end, so rewind for the decoder to read from the
                // start.
                ms.Seek(0, SeekOrigin.Begin);
                var image = CreateImage(ms);
                return image;
            }
            catch
            {
                return null;
            }
        }

        private static void AddToCache(Uri uri, Task<ImageSource> value)
        {
            cachedImages[uri.AbsoluteUri] = value;
            queue.Enqueue(uri);
            if (queue.Count > LimitItems)
            {
                // Example: the 101st entry starts a cleanup that dequeues the 21 oldest URIs and
                // removes their cache entries, leaving 80.
                Task.Factory.StartNew(CleanupCache);
            }
        }

        private static void CleanupCache()
        {
            while (queue.Count > CleanupToItems)
            {
                Uri item;
                if (queue.TryDequeue(out item))
                {
                    Task<ImageSource> value;
                    cachedImages.TryRemove(item.AbsoluteUri, out value);
                }
            }
        }

        private static MemoryStream ReadStream(Uri uri)
        {
            var ms = new MemoryStream();
            var request = WebRequest.CreateDefault(uri);
            request.Proxy = ClientUtils.GetClienWebProxy(uri);
            var buffer = new byte[4096];
            using (var response = request.GetResponse())
            using (var stream = response.GetResponseStream())
            {
                if (stream == null)
                {
                    return ms;
                }

                int count;
                while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, count);
                }
            }

            return ms;
        }

        private static ImageSource CreateImage(Stream stream)
        {
            var bmp = new BitmapImage();
            bmp.BeginInit();
            bmp.StreamSource = stream;
            bmp.EndInit();
            // Freezing makes the bitmap read-only, so it can be used from threads other than the
            // one that built it.
            bmp.Freeze();
            return bmp;
        }
    }
}
