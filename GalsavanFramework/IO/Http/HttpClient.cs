/*
 * Wraps HttpWebRequest: HttpClient only creates GET or HEAD requests, and each HttpRequest reads
 * its response either as a UTF-8 string or streamed into a file with progress reports. Both read
 * methods fetch and dispose their own response.
 */
using System.IO;
using System.Net;
using System.Text;

namespace GalsavanFramework.IO.Http
{
    /// <summary>
    /// Einfacher HTTP-Client für Abrufe von Zeichenfolgen und Dateien.
    /// </summary>
    public class HttpClient
    {
        public HttpRequest CreateGetRequest(string url) => new HttpRequest(url, "GET");

        public HttpRequest CreateHeadRequest(string url) => new HttpRequest(url, "HEAD");
    }

    public class HttpRequest
    {
        private readonly HttpWebRequest _Request;

        internal HttpRequest(string url, string method)
        {
            _Request = (HttpWebRequest)WebRequest.Create(url);
            _Request.Method = method;
        }

        /// <summary>
        /// The caller owns the returned response and must dispose it; HttpWebRequest throws
        /// WebException for error statuses.
        /// </summary>
        public HttpWebResponse GetResponse() => (HttpWebResponse)_Request.GetResponse();

        public string ReadString()
        {
            using var response = GetResponse();
            // Decodes as UTF-8 regardless of any charset the server declares.
            using var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
            return reader.ReadToEnd();
        }

        /// <summary>
        /// Lädt die Antwort in die Datei und meldet den Fortschritt.
        /// </summary>
        public void ReadFile(string path, TransferCallback callback)
        {
            using var response = GetResponse();
            using var input = response.GetResponseStream();
            // File.Create overwrites an existing file at the path.
            using var output = File.Create(path);
            var buffer = new byte[81920];
            long transferred = 0;
            int read;
            while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, read);
                transferred += read;
                // ContentLength is -1 when the server sends no length, so the callback may get no
                // usable total.
                callback?.Invoke(transferred, response.ContentLength);
            }
        }
    }
}
