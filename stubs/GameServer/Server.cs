// Stand-in for the game's HTTP server (not rebuilt): answers every path of src/CommonLibrary/Http/ApiService.cs.
//
// Requests: base path "/api" + the ApiService path. POST fields come form-urlencoded, GET fields in the query string,
// the two JSON posts (/user/sync/fishPool, /user/sync/quickAddFishLog) as a raw body (kept as the field "body").
// The login token comes in the HTTP header "token".
// Replies: HTTP 200 with {"code":0,"message":"success","data":<payload>}; an error is a non-zero code and a message.
// Unknown paths: HTTP 404.
//
// Error codes (the ones the callers in src react to, plus this stand-in's own):
//   401  path needs a user and the token is missing or unknown            (this stand-in's choice)
//   42   /user/checkLogin: no account for that third-party id             (LoginPageUIForm then registers)
//   4    /user/bindThirdParty: that WeChat account is bound to another user
//   44   /user/fillInviteCode (and /user/login): not an invite code ("F" + digits)   (ERROR_TYPE.INVITE_CODE_INVALID)
//   45   /user/fillInviteCode: no such code, own code, or one is filled already          (ERROR_TYPE.INVITE_CODE_WRONG)
//   46   /user/fillInviteCode: guest without a bound WeChat account                      (ERROR_TYPE.NO_BIND_ACCOUNT)
//   71   buyingFish type 1: too few coins; 72: too few diamonds; 73: today's diamond purchases of that level used up
//   82   /award/lucky/nineCaseLuckyDraw: the wheel is cooling down
//   47   withdraw: too few diamonds; 49: the novice amount was withdrawn already; 66: Alipay not bound;
//   67   withdraw: WeChat not bound; 81: today's count for that amount used up (the client shows this message)
//   68/69/5  /bindingPay/binding: bad phone number / phone bound to another user / wrong verification code
//   1    /user/syntheticFishLevel/upgrade: that level is unlocked already (FishMoveCombine still merges)
//   2    other refusals of this stand-in (already claimed, nothing to claim, nothing left today, ...)
//   500  a handler failed (the exception goes to standard error)
// The phone verification code this stand-in "sends" is always 123456.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;

namespace GameServer
{
    public partial class Server : IDisposable
    {
        private const int CodeNoLogin = 401;
        private const int CodeRefused = 2;
        private const int CodeServerError = 500;

        private readonly int _port;
        private readonly object _lock = new object();
        private readonly Dictionary<string, Route> _routes = new Dictionary<string, Route>();
        private readonly Dictionary<string, (int Code, string Message)> _failNext = new Dictionary<string, (int, string)>();
        private readonly List<(string Path, Dictionary<string, string> Fields)> _requests = new List<(string, Dictionary<string, string>)>();
        private TimeSpan _clockOffset;
        private HttpListener _listener;
        private Thread _thread;

        public Server(int port)
        {
            _port = port;
            MapRoutes();
        }

        public string BaseUrl
        {
            get { return "http://127.0.0.1:" + _port + "/api"; }
        }

        /// <summary>Every request received, in order: the path after "/api" and its fields.</summary>
        public IReadOnlyList<(string Path, Dictionary<string, string> Fields)> Requests
        {
            get
            {
                lock (_lock)
                {
                    return _requests.ToArray();
                }
            }
        }

        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>Moves this server's clock on, as if that much time had passed (online time, investments, cooldowns).</summary>
        public void Advance(TimeSpan time)
        {
            lock (_lock)
            {
                _clockOffset += time;
            }
        }

        /// <summary>The next request to path (e.g. "/user/guestLogin") answers this error.</summary>
        public void FailNext(string path, int code, string message)
        {
            lock (_lock)
            {
                _failNext[path] = (code, message);
            }
        }

        public void Start()
        {
            _listener = new HttpListener();
            _listener.Prefixes.Add("http://127.0.0.1:" + _port + "/");
            _listener.Start();
            _thread = new Thread(Listen) { IsBackground = true, Name = "GameServer" };
            _thread.Start();
        }

        public void Stop()
        {
            if (_listener == null)
            {
                return;
            }
            _listener.Close();
            _listener = null;
            _thread.Join(2000);
        }

        public void Dispose()
        {
            Stop();
        }

        private void Listen()
        {
            HttpListener listener = _listener;
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                try
                {
                    Handle(context);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("GameServer: " + e);
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string fullPath = request.Url.AbsolutePath;
            if (!fullPath.StartsWith("/api/"))
            {
                Reply(context.Response, 404, "{\"code\":404,\"message\":\"not found\",\"data\":null}");
                return;
            }
            string path = fullPath.Substring(4);
            Dictionary<string, string> fields = ReadFields(request);
            string token = request.Headers["token"];

            string json = null;
            lock (_lock)
            {
                _requests.Add((path, fields));
                if (_routes.TryGetValue(path, out Route route))
                {
                    json = Answer(path, route, fields, token);
                }
            }
            if (json == null)
            {
                Reply(context.Response, 404, "{\"code\":404,\"message\":\"not found\",\"data\":null}");
                return;
            }
            Reply(context.Response, 200, json);
        }

        private string Answer(string path, Route route, Dictionary<string, string> fields, string token)
        {
            if (_failNext.TryGetValue(path, out var failure))
            {
                _failNext.Remove(path);
                return Envelope(failure.Code, failure.Message, null);
            }
            var call = new Call(path, fields, DateTime.Now + _clockOffset);
            if (!string.IsNullOrEmpty(token) && _usersByToken.TryGetValue(token, out User user))
            {
                call.User = user;
                NewDay(user, call.Now);
            }
            if (route.NeedsUser && call.User == null)
            {
                return Envelope(CodeNoLogin, "请先登录", null);
            }
            try
            {
                return Envelope(0, "success", route.Run(call));
            }
            catch (ApiError e)
            {
                return Envelope(e.Code, e.Message, null);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("GameServer " + path + ": " + e);
                return Envelope(CodeServerError, e.Message, null);
            }
        }

        private static string Envelope(int code, string message, object data)
        {
            return JsonConvert.SerializeObject(new { code, message, data });
        }

        private static Dictionary<string, string> ReadFields(HttpListenerRequest request)
        {
            var fields = new Dictionary<string, string>();
            Add(fields, request.QueryString);
            if (!request.HasEntityBody)
            {
                return fields;
            }
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            string contentType = request.ContentType ?? "";
            if (contentType.StartsWith("application/x-www-form-urlencoded"))
            {
                Add(fields, HttpUtility.ParseQueryString(body));
            }
            else if (body.Length > 0)
            {
                fields["body"] = body;
            }
            return fields;
        }

        private static void Add(Dictionary<string, string> fields, NameValueCollection values)
        {
            foreach (string key in values.AllKeys)
            {
                if (key != null)
                {
                    fields[key] = values[key];
                }
            }
        }

        private static void Reply(HttpListenerResponse response, int status, string json)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(json);
            response.StatusCode = status;
            response.ContentType = "application/json; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.OutputStream.Close();
        }

        /// <summary>Adds a handler for a path that needs a logged-in user.</summary>
        private void Map(string path, Func<Call, object> run)
        {
            _routes[path] = new Route { NeedsUser = true, Run = run };
        }

        /// <summary>Adds a handler for a path that answers without a user.</summary>
        private void MapPublic(string path, Func<Call, object> run)
        {
            _routes[path] = new Route { NeedsUser = false, Run = run };
        }

        private static ApiError Refuse(string message)
        {
            return new ApiError(CodeRefused, message);
        }

        private class Route
        {
            public bool NeedsUser;
            public Func<Call, object> Run;
        }

        private class ApiError : Exception
        {
            public readonly int Code;

            public ApiError(int code, string message) : base(message)
            {
                Code = code;
            }
        }

        /// <summary>One request as a handler sees it.</summary>
        private class Call
        {
            public readonly string Path;
            public readonly Dictionary<string, string> Fields;
            public readonly DateTime Now;
            public User User;

            public Call(string path, Dictionary<string, string> fields, DateTime now)
            {
                Path = path;
                Fields = fields;
                Now = now;
            }

            public string Str(string name)
            {
                return Fields.TryGetValue(name, out string value) ? value : null;
            }

            public int Int(string name)
            {
                return (int)Dbl(name);
            }

            public double Dbl(string name)
            {
                double value;
                return double.TryParse(Str(name), System.Globalization.NumberStyles.Float,
                    System.Globalization.CultureInfo.InvariantCulture, out value) ? value : 0;
            }

            /// <summary>"1" and "true"/"True" are true.</summary>
            public bool Bool(string name)
            {
                string value = Str(name);
                return value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
