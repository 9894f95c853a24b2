/*
 * Downloads the body of a URL as raw bytes and returns null instead of throwing when anything
 * fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.IO;

namespace Alnevio.Cloud.Utilities
{
    public static class Utility
    {
        /// <summary>
        /// get Bitmap from Web
        /// </summary>
        /// <param name="url">url link</param>
        /// <returns></returns>
        public static byte[] BitmapFromWeb(string url)
        {
            // Any exception is caught and turned into null, whether from a null or malformed URL,
            // a network failure, or an error status that makes GetResponse throw.
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.UserAgent = "Mozilla/5.0 (Windows NT 6.1; WOW64; rv:12.0) Gecko/20100101 Firefox/12.0";
                request.Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";

                request.Method = "GET";

                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                Stream stream = response.GetResponseStream();

                MemoryStream ms = new MemoryStream();
                // The whole body is buffered in memory and is not checked to be an image.
                stream.CopyTo(ms);

                response.Close();

                return ms.ToArray();
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
