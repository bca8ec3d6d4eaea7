// Stand-in for the sign-in server that ExmentAPI calls: the token endpoint and the register, login,
// delete and buy plug-in endpoints, on 127.0.0.1, with the accounts kept in memory.
using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace ExmentStandIn
{
    public sealed class ExmentServer : IDisposable
    {
        private sealed class Account
        {
            public string Password;
            public readonly int[] Apps = new int[4];
        }

        // Tokens are signed, not stored, so a token stays valid when the server restarts.
        private static readonly byte[] SigningKey = Encoding.UTF8.GetBytes("exment-stand-in");
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();

        public string Url { get; }

        public ExmentServer(int port)
        {
            Url = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(Url + "/");
        }

        public static void Main(string[] args)
        {
            using var server = new ExmentServer(args.Length > 0 ? int.Parse(args[0]) : 5080);
            server.Start();
            Console.WriteLine("Exment stand-in listening on " + server.Url);
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            listener.BeginGetContext(OnContext, null);
        }

        public void Dispose() => listener.Close();

        private void OnContext(IAsyncResult ar)
        {
            HttpListenerContext ctx;
            try { ctx = listener.EndGetContext(ar); }
            catch (Exception) { return; }
            listener.BeginGetContext(OnContext, null);
            int status = 200;
            string body;
            lock (accounts) body = Handle(ctx.Request, ref status);
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json";
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        private string Handle(HttpListenerRequest req, ref int status)
        {
            string path = req.Url.AbsolutePath;
            if (req.HttpMethod == "POST" && path == "/admin/oauth/token") return IssueToken();
            if (req.HttpMethod != "GET" || !path.StartsWith("/admin/api/plugins/get/"))
            {
                status = 404;
                return "{\"error\":\"not found\"}";
            }
            if (!ValidToken(req.Headers["Authorization"]))
            {
                status = 401;
                return "{\"error\":\"Unauthenticated.\"}";
            }
            string id = req.QueryString["id"] ?? "";
            accounts.TryGetValue(id, out var account);
            switch (path.Substring("/admin/api/plugins/get/".Length))
            {
                case "register":
                    if (id == "" || account != null) return Ng();
                    accounts[id] = new Account { Password = req.QueryString["password"] ?? "" };
                    return Ok();
                case "login":
                    if (account == null || account.Password != req.QueryString["password"]) return Ng();
                    return JsonSerializer.Serialize(new { result = "OK", APP1 = account.Apps[0], APP2 = account.Apps[1], APP3 = account.Apps[2], APP4 = account.Apps[3] });
                case "delete":
                    return account != null && accounts.Remove(id) ? Ok() : Ng();
                case "buy":
                    if (account == null || !int.TryParse(req.QueryString["no"], out int no) || no < 1 || no > 4) return Ng();
                    account.Apps[no - 1] = 1;
                    return Ok();
                default:
                    status = 404;
                    return "{\"error\":\"not found\"}";
            }
        }

        private static string Ok() => "{\"result\":\"OK\"}";

        private static string Ng() => "{\"result\":\"NG\"}";

        private static string IssueToken()
        {
            string payload = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
            return JsonSerializer.Serialize(new
            {
                token_type = "Bearer",
                expires_in = 3600,
                access_token = payload + "." + Sign(payload),
                refresh_token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)),
            });
        }

        private static bool ValidToken(string header)
        {
            if (header == null || !header.StartsWith("Bearer ")) return false;
            string[] parts = header.Substring(7).Split('.');
            // Only the signature is checked: the token carries no issue time, so it still passes
            // after the 3600 seconds named in expires_in, unlike a standard OAuth 2.0 server,
            // which refuses an expired access token.
            return parts.Length == 2 && parts[1] == Sign(parts[0]);
        }

        private static string Sign(string payload) => Convert.ToHexString(HMACSHA256.HashData(SigningKey, Encoding.UTF8.GetBytes(payload)));
    }
}
