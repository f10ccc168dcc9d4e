/*
 * Posts a stream to a URL using the loader's configured method, content type, headers and timeout,
 * and hands back the response body. Every failure along the way surfaces as a DataLoadException
 * carrying the URL.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Validation;

namespace Signing2
{
    internal partial class HttpDataLoader
    {
        /// <summary>
        /// İçeriği adrese gönderir (RequestMethod, ContentType, Headers ile) ve yanıtın akışını döner; çevrimdışı iken null döner.
        /// </summary>
        public Stream SaveEntry(string url, Stream content)
        {
            // While the shared toggle is enabled, no request is made and the caller gets null
            // rather than an empty stream, so callers must check for null.
            if (toggle.Enabled)
            {
                return null;
            }
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Timeout = TimeoutMs;
                request.Method = RequestMethod;
                request.ContentType = ContentType;
                foreach (KeyValuePair<string, string> header in Headers)
                {
                    // Assigning through the indexer replaces any value already set for the same
                    // header name.
                    request.Headers[header.Key] = header.Value;
                }
                using (Stream body = request.GetRequestStream())
                {
                    content.CopyTo(body);
                }
                // HttpWebRequest.GetResponse throws WebException for error statuses, so those
                // reach the catch. A response that does arrive with any status other than OK
                // yields an empty stream.
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return response.GetResponseStream();
                }
                return new MemoryStream(new byte[0]);
            }
            catch (Exception ex)
            {
                throw new DataLoadException(ex, url);
            }
        }
    }
}
