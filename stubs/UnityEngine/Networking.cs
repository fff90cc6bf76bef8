// Stand-in for Unity's UnityEngine.Networking (UnityWebRequest and its handlers) and UnityEngine.WWWForm:
// real HTTP through HttpClient. The request starts on SendWebRequest; asking isDone waits for it to finish
// (or time out), so to the frame loop a request is always complete at the next check and runs repeat.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>Form fields for a POST: url-encoded, or multipart once binary data is added.</summary>
    public partial class WWWForm
    {
        /// <summary>
        /// Seeded with 0, so every run gives the same series of boundaries, whereas Unity's WWWForm
        /// picks a random boundary for each form.
        /// </summary>
        private static readonly System.Random BoundaryRandom = new System.Random(0);

        private readonly List<byte[]> formData = new List<byte[]>();
        private readonly List<string> fieldNames = new List<string>();
        private readonly List<string> fileNames = new List<string>();
        private readonly List<string> types = new List<string>();
        private readonly string boundary;
        private bool containsFiles;

        public WWWForm()
        {
            var chars = new char[40];
            for (int i = 0; i < chars.Length; i++)
            {
                int c = BoundaryRandom.Next(48, 110);
                if (c > 57) c += 7;
                if (c > 90) c += 6;
                chars[i] = (char)c;
            }
            boundary = new string(chars);
        }

        public void AddField(string fieldName, string value)
        {
            fieldNames.Add(fieldName);
            fileNames.Add(null);
            formData.Add(Encoding.UTF8.GetBytes(value ?? ""));
            types.Add("text/plain; charset=\"utf-8\"");
        }

        /// <summary>As in Unity: without a file name, the field name plus ".png" (PNG bytes) or ".dat".</summary>
        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null)
        {
            containsFiles = true;
            bool isPng = contents.Length > 8 && contents[0] == 0x89 && contents[1] == 0x50 && contents[2] == 0x4e
                         && contents[3] == 0x47 && contents[4] == 0x0d && contents[5] == 0x0a && contents[6] == 0x1a
                         && contents[7] == 0x0a;
            if (fileName == null) fileName = fieldName + (isPng ? ".png" : ".dat");
            if (mimeType == null) mimeType = isPng ? "image/png" : "application/octet-stream";
            fieldNames.Add(fieldName);
            fileNames.Add(fileName);
            formData.Add(contents);
            types.Add(mimeType);
        }

        public Dictionary<string, string> headers
        {
            get
            {
                var h = new Dictionary<string, string>();
                h["Content-Type"] = containsFiles
                    ? "multipart/form-data; boundary=" + boundary
                    : "application/x-www-form-urlencoded";
                return h;
            }
        }

        public byte[] data
        {
            get
            {
                var ms = new MemoryStream();
                if (containsFiles)
                {
                    for (int i = 0; i < formData.Count; i++)
                    {
                        var head = new StringBuilder();
                        head.Append("--").Append(boundary).Append("\r\n");
                        head.Append("Content-Type: ").Append(types[i]).Append("\r\n");
                        head.Append("Content-disposition: form-data; name=\"").Append(fieldNames[i]).Append('"');
                        if (fileNames[i] != null) head.Append("; filename=\"").Append(fileNames[i]).Append('"');
                        head.Append("\r\n\r\n");
                        Write(ms, head.ToString());
                        ms.Write(formData[i], 0, formData[i].Length);
                        Write(ms, "\r\n");
                    }
                    Write(ms, "--" + boundary + "--");
                }
                else
                {
                    for (int i = 0; i < formData.Count; i++)
                    {
                        if (i > 0) Write(ms, "&");
                        Write(ms, Networking.WWWTranscoder.DataEncode(fieldNames[i]) + "="
                                  + Networking.WWWTranscoder.DataEncode(Encoding.UTF8.GetString(formData[i])));
                    }
                }
                return ms.ToArray();
            }
        }

        private static void Write(MemoryStream ms, string s)
        {
            var bytes = Encoding.UTF8.GetBytes(s);
            ms.Write(bytes, 0, bytes.Length);
        }
    }
}

namespace UnityEngine.Networking
{
    /// <summary>Unity's form encoding: letters, digits and a few marks stay, a space becomes '+', the rest %XX.</summary>
    internal static class WWWTranscoder
    {
        private const string Forbidden = "@&;:<>=?\"'/\\!#%+$,{}|^[]`";

        internal static string DataEncode(string s)
        {
            var sb = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(s ?? ""))
            {
                if (b == ' ') sb.Append('+');
                else if (b < 32 || b > 126 || Forbidden.IndexOf((char)b) >= 0) sb.Append('%').Append(b.ToString("X2"));
                else sb.Append((char)b);
            }
            return sb.ToString();
        }
    }

    public partial class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }

        /// <summary>Waits for the request to finish.</summary>
        public override bool isDone
        {
            get { return webRequest.isDone; }
        }
    }

    public partial class UnityWebRequest : IDisposable
    {
        public enum Result
        {
            InProgress,
            Success,
            ConnectionError,
            ProtocolError
        }

        public const string kHttpVerbGET = "GET";
        public const string kHttpVerbPOST = "POST";

        private static readonly HttpClient Client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };

        private readonly Dictionary<string, string> requestHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private Task<Response> task;
        private CancellationTokenSource cancel;
        private bool done;
        private bool aborted;

        public UnityWebRequest()
        {
            method = kHttpVerbGET;
        }

        public UnityWebRequest(string url) : this()
        {
            this.url = url;
        }

        public UnityWebRequest(string url, string method) : this(url)
        {
            this.method = method;
        }

        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
            : this(url, method)
        {
            this.downloadHandler = downloadHandler;
            this.uploadHandler = uploadHandler;
        }

        public string url { get; set; }
        public string method { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }

        /// <summary>Seconds; 0 means the stand-in's default of 10 s.</summary>
        public int timeout { get; set; }

        public string error { get; private set; }
        public Result result { get; private set; } = Result.InProgress;
        public bool isNetworkError { get { return result == Result.ConnectionError; } }
        public bool isHttpError { get { return result == Result.ProtocolError; } }

        /// <summary>False before SendWebRequest; afterwards waits for the response, then true.</summary>
        public bool isDone
        {
            get
            {
                if (task == null) return false;
                Complete();
                return true;
            }
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null);
        }

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            var request = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), null);
            byte[] body = formData.data;
            if (body.Length > 0) request.uploadHandler = new UploadHandlerRaw(body);
            foreach (var h in formData.headers) request.SetRequestHeader(h.Key, h.Value);
            return request;
        }

        public void SetRequestHeader(string name, string value)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentException("Cannot set a Request Header with a null or empty name");
            if (value == null) throw new ArgumentException("Cannot set a Request header with a null");
            requestHeaders[name] = value;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (task != null) throw new InvalidOperationException("UnityWebRequest has already been sent; cannot begin sending the request again");
            var message = BuildMessage();
            // As in Unity, a timeout of 0 means the request waits as long as it takes.
            cancel = timeout > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(timeout)) : new CancellationTokenSource();
            var token = cancel.Token;
            task = Task.Run(() => Execute(message, token));
            return new UnityWebRequestAsyncOperation { webRequest = this };
        }

        public void Abort()
        {
            if (task == null || done) return;
            aborted = true;
            cancel.Cancel();
        }

        public void Dispose()
        {
            Abort();
            if (downloadHandler != null) downloadHandler.Dispose();
            if (uploadHandler != null) uploadHandler.Dispose();
        }

        private HttpRequestMessage BuildMessage()
        {
            var message = new HttpRequestMessage(new HttpMethod(method), url);
            if (uploadHandler != null)
            {
                message.Content = new ByteArrayContent(uploadHandler.data ?? new byte[0]);
                string contentType;
                if (!requestHeaders.TryGetValue("Content-Type", out contentType))
                    contentType = uploadHandler.contentType ?? "application/octet-stream";
                message.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
            }
            foreach (var h in requestHeaders)
            {
                if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) continue;
                if (!message.Headers.TryAddWithoutValidation(h.Key, h.Value) && message.Content != null)
                    message.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
            }
            return message;
        }

        private class Response
        {
            public long code;
            public byte[] body;
            public string networkError;
        }

        private static async Task<Response> Execute(HttpRequestMessage message, CancellationToken token)
        {
            try
            {
                using (var reply = await Client.SendAsync(message, HttpCompletionOption.ResponseContentRead, token).ConfigureAwait(false))
                {
                    var body = await reply.Content.ReadAsByteArrayAsync(token).ConfigureAwait(false);
                    return new Response { code = (long)reply.StatusCode, body = body };
                }
            }
            catch (OperationCanceledException)
            {
                return new Response { networkError = "Request timeout" };
            }
            catch (HttpRequestException e)
            {
                var socket = e.InnerException as SocketException;
                bool unresolved = socket != null && (socket.SocketErrorCode == SocketError.HostNotFound || socket.SocketErrorCode == SocketError.NoData);
                return new Response { networkError = unresolved ? "Cannot resolve destination host" : "Cannot connect to destination host" };
            }
            catch (Exception e)
            {
                return new Response { networkError = e.Message };
            }
            finally
            {
                message.Dispose();
            }
        }

        /// <summary>Waits for the HTTP call and makes its outcome visible, once.</summary>
        private void Complete()
        {
            if (done) return;
            var response = task.GetAwaiter().GetResult();
            done = true;
            if (response.networkError != null)
            {
                error = aborted ? "Request aborted" : response.networkError;
                result = Result.ConnectionError;
                return;
            }
            if (downloadHandler != null) downloadHandler.ReceiveData(response.body);
            if (response.code >= 400)
            {
                error = "HTTP/1.1 " + response.code + " " + ReasonPhrase(response.code);
                result = Result.ProtocolError;
            }
            else
            {
                result = Result.Success;
            }
        }

        private static string ReasonPhrase(long code)
        {
            var phrase = new HttpResponseMessage((System.Net.HttpStatusCode)code).ReasonPhrase;
            return string.IsNullOrEmpty(phrase) ? "Unknown Error" : phrase;
        }
    }

    public abstract partial class DownloadHandler : IDisposable
    {
        private byte[] received;

        public string text
        {
            get { return GetText(); }
        }

        protected virtual byte[] GetData()
        {
            return received;
        }

        protected virtual string GetText()
        {
            var bytes = GetData();
            return bytes == null ? "" : Encoding.UTF8.GetString(bytes);
        }

        internal virtual void ReceiveData(byte[] bytes)
        {
            received = bytes;
        }

        public virtual void Dispose()
        {
        }
    }

    public sealed partial class DownloadHandlerBuffer : DownloadHandler
    {
    }

    /// <summary>Gives a blank Texture2D once the bytes have arrived.</summary>
    public sealed partial class DownloadHandlerTexture : DownloadHandler
    {
        private Texture2D m_Texture;

        public DownloadHandlerTexture()
        {
        }

        /// <summary>
        /// The readable flag is ignored here, whereas in Unity it decides whether the downloaded
        /// texture's pixel data stays accessible from scripts.
        /// </summary>
        public DownloadHandlerTexture(bool readable)
        {
        }

        public Texture2D texture
        {
            get { return m_Texture; }
        }

        internal override void ReceiveData(byte[] bytes)
        {
            base.ReceiveData(bytes);
            if (bytes != null && bytes.Length > 0)
            {
                m_Texture = new Texture2D(2, 2);
                m_Texture.LoadImage(bytes);
            }
        }

        public static Texture2D GetContent(UnityWebRequest www)
        {
            var handler = www.downloadHandler as DownloadHandlerTexture;
            if (handler == null) throw new InvalidOperationException("Web request has no DownloadHandlerTexture");
            return handler.texture;
        }
    }

    public static partial class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri)
        {
            return GetTexture(uri, false);
        }

        public static UnityWebRequest GetTexture(string uri, bool nonReadable)
        {
            return new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET, new DownloadHandlerTexture(!nonReadable), null);
        }
    }

    public abstract partial class UploadHandler : IDisposable
    {
        private string m_ContentType;

        public byte[] data
        {
            get { return GetData(); }
        }

        public string contentType
        {
            get { return m_ContentType; }
            set { m_ContentType = value; }
        }

        protected abstract byte[] GetData();

        public virtual void Dispose()
        {
        }
    }

    public sealed partial class UploadHandlerRaw : UploadHandler
    {
        private readonly byte[] m_Data;

        public UploadHandlerRaw(byte[] data)
        {
            m_Data = data;
        }

        protected override byte[] GetData()
        {
            return m_Data;
        }
    }
}
