// Stand-in for the game's backend server, the one Encryptor.REMOTE_DOMAIN names. That server is not rebuilt:
// this plain stand-in serves the calls the game makes on loopback (127.0.0.1, a free port) over HTTPS, with a
// certificate it makes when it starts, and answers them from the data files of its data folder:
//   GET  ping                  alive check (ConnectionTest)
//   POST exports               the content newer than the request's timestamp (RemoteUpdate)
//   POST leaderboards/<board>  one board of the hall of fame (HOF)
//   POST contributions/        the player's energy added to the contribution board (Contribute)
//   GET  bundles/<file>        the files of data/bundles (RemoteSettings.BUNDLE_URL)
// It makes its own 1024-bit RSA key pair when it starts; the start sets Encryptor.PublicKey to Modulus and
// Encryptor.REMOTE_DOMAIN to Domain. A POST needs a basic-auth header and the form field "encrypted" (base64
// IV ":" base64 RSA PKCS#1 v1.5 wrapped AES key ":" base64 AES-128-CBC PKCS7 data, as Encryptor.Encrypt
// builds it); each answer to one is signed as Encryptor.Verify checks it: x-signature is the base64 RSA-SHA1
// PKCS#1 signature of ASCII(x-signature-timestamp + body).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace GameServer
{
    /// <summary>
    /// One call the server took: what was asked and what it answered.
    /// </summary>
    public sealed class Request
    {
        public string Method, Path;
        // From the basic-auth header; null without one.
        public string User, Password;
        // The decrypted "encrypted" form field (JSON); null when there is none.
        public string Params;
        public int Status;
    }

    public sealed class Server
    {
        // The content tables of an update, each a data file of records with a "modified" time (Unix seconds).
        private static readonly string[] Tables = { "configurations", "sectors", "maps", "items", "achievements" };

        private readonly string data;
        private readonly RSA key = RSA.Create(1024);
        private readonly RSA wrongKey = RSA.Create(1024);
        private readonly List<Request> requests = new List<Request>();
        private readonly object gate = new object();
        // The boards of the hall of fame: board name -> its members (member, name, score).
        private readonly Dictionary<string, List<JsonObject>> boards = new Dictionary<string, List<JsonObject>>();
        private readonly string contributionBoard;
        private int contributions;
        private WebApplication app;

        /// <summary>"127.0.0.1:PORT/", what Encryptor.REMOTE_DOMAIN is set to.</summary>
        public string Domain { get; private set; }
        public int Port { get; private set; }
        /// <summary>The public key: 128-byte modulus and the exponent 0x010001, for Encryptor.PublicKey.</summary>
        public byte[] Modulus { get; private set; }
        public byte[] Exponent { get; private set; }
        /// <summary>When set, answers are signed with another key, so that Encryptor.Verify refuses them.</summary>
        public bool SignWithWrongKey { get; set; }
        public bool Stopped { get; private set; }

        /// <summary>The calls taken so far, oldest first.</summary>
        public Request[] Requests
        {
            get { lock (gate) { return requests.ToArray(); } }
        }

        /// <summary>
        /// Starts a server on a free loopback port. The data folder defaults to the GameServerData folder
        /// copied beside the program.
        /// </summary>
        public static Server Start(string dataFolder = null)
        {
            Server server = new Server(dataFolder ?? Path.Combine(AppContext.BaseDirectory, "GameServerData"));
            server.Listen();
            return server;
        }

        private Server(string dataFolder)
        {
            data = Path.GetFullPath(dataFolder);
            if (!Directory.Exists(data))
            {
                throw new DirectoryNotFoundException("no game server data in " + data);
            }
            RSAParameters publicKey = key.ExportParameters(false);
            Modulus = publicKey.Modulus;
            Exponent = publicKey.Exponent;

            JsonObject boardFile = Load("leaderboards.json").AsObject();
            contributionBoard = (string)boardFile["contribution_board"];
            foreach (KeyValuePair<string, JsonNode> board in boardFile["boards"].AsObject())
            {
                boards[board.Key] = board.Value.AsArray().Select(m => m.DeepClone().AsObject()).ToList();
            }
        }

        private void Listen()
        {
            WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            X509Certificate2 certificate = Certificate();
            builder.WebHost.ConfigureKestrel(kestrel => kestrel.Listen(IPAddress.Loopback, 0, listen => listen.UseHttps(certificate)));
            app = builder.Build();
            app.Run(Handle);
            app.StartAsync().GetAwaiter().GetResult();

            string address = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
            Port = new Uri(address).Port;
            Domain = "127.0.0.1:" + Port + "/";
        }

        /// <summary>
        /// Stops listening: from then on the game's calls find no server.
        /// </summary>
        public void Stop()
        {
            if (Stopped)
            {
                return;
            }
            Stopped = true;
            using (CancellationTokenSource timeout = new CancellationTokenSource(TimeSpan.FromSeconds(5)))
            {
                app.StopAsync(timeout.Token).GetAwaiter().GetResult();
            }
            app.DisposeAsync().AsTask().GetAwaiter().GetResult();
        }

        private async Task Handle(HttpContext context)
        {
            HttpRequest http = context.Request;
            Request request = new Request { Method = http.Method, Path = http.Path.Value.TrimStart('/') };
            string path = request.Path;
            int status = 200;
            string body;
            bool signed = false;

            if (path == "ping")
            {
                body = "pong";
            }
            else if (http.Method == "GET" && path.StartsWith("bundles/") && BundleFile(path) != null)
            {
                body = File.ReadAllText(BundleFile(path));
            }
            else if (http.Method == "POST" && (path == "exports" || path.StartsWith("leaderboards/") || path.TrimEnd('/') == "contributions"))
            {
                string authorization = http.Headers.Authorization;
                if (authorization == null || !authorization.StartsWith("Basic "))
                {
                    status = 401;
                    context.Response.Headers.WWWAuthenticate = "Basic realm=\"game\"";
                    body = Error(status, "authorization required");
                }
                else
                {
                    string[] credentials = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6))).Split(':', 2);
                    request.User = credentials[0];
                    request.Password = credentials.Length > 1 ? credentials[1] : string.Empty;
                    string encrypted = http.HasFormContentType ? (string)(await http.ReadFormAsync())["encrypted"] : null;
                    request.Params = Decrypt(encrypted);
                    JsonObject args = request.Params == null ? null : JsonNode.Parse(request.Params) as JsonObject;
                    if (args == null)
                    {
                        status = 400;
                        body = Error(status, "invalid request");
                    }
                    else
                    {
                        lock (gate)
                        {
                            if (path == "exports")
                            {
                                body = Exports(args).ToJsonString();
                            }
                            else if (path.StartsWith("leaderboards/"))
                            {
                                body = HallOfFame(path.Substring("leaderboards/".Length), args, request.Password).ToJsonString();
                            }
                            else
                            {
                                body = Contribute(args, request.Password).ToJsonString();
                            }
                        }
                        signed = true;
                    }
                }
            }
            else
            {
                status = 404;
                body = Error(status, "not found");
            }

            request.Status = status;
            lock (gate)
            {
                requests.Add(request);
            }
            context.Response.StatusCode = status;
            context.Response.ContentType = signed || status != 200 ? "application/json" : "text/plain";
            if (signed)
            {
                string timestamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
                RSA signer = SignWithWrongKey ? wrongKey : key;
                byte[] signature = signer.SignData(Encoding.ASCII.GetBytes(timestamp + body), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1);
                context.Response.Headers["x-signature"] = Convert.ToBase64String(signature);
                context.Response.Headers["x-signature-timestamp"] = timestamp;
            }
            await context.Response.WriteAsync(body, Encoding.ASCII);
        }

        /// <summary>
        /// The game's content newer than the request's "timestamp" (all of it when the timestamp is empty),
        /// the device settings, and in globals.timestamp the newest time of the content, which the game
        /// sends back with its next update.
        /// </summary>
        private JsonObject Exports(JsonObject args)
        {
            long since;
            if (!long.TryParse(args["timestamp"]?.ToString(), out since))
            {
                since = -1;
            }
            long newest = 0;
            JsonObject answer = new JsonObject();
            foreach (string table in Tables)
            {
                JsonArray rows = Load(table + ".json").AsArray();
                foreach (JsonNode row in rows.ToArray())
                {
                    long modified = (long)row["modified"];
                    newest = Math.Max(newest, modified);
                    if (modified <= since)
                    {
                        rows.Remove(row);
                    }
                    else if (table == "maps")
                    {
                        // A map's data is its level, the file levels/<slug>.json, as one string.
                        row["data"] = Load(Path.Combine("levels", (string)row["slug"] + ".json")).ToJsonString();
                    }
                }
                answer[table] = rows;
            }
            answer["device"] = Load("device.json");
            answer["globals"] = new JsonObject { ["timestamp"] = newest };
            return answer;
        }

        /// <summary>
        /// One board, ranked by score, with the player's friends and the player; an unknown board is listed
        /// under "failed".
        /// </summary>
        private JsonObject HallOfFame(string board, JsonObject args, string member)
        {
            bool known = boards.ContainsKey(board);
            return new JsonObject
            {
                ["_current_timestamp"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 1000.0,
                ["failed"] = known ? new JsonArray() : new JsonArray(board),
                ["highscores"] = known ? new JsonArray(Highscores(board, args, member)) : new JsonArray()
            };
        }

        /// <summary>
        /// Adds the player's energy ("energy", the player's total) to the contribution board: the part above
        /// the total stored before is contributed, and earns crystals and medals by the "contribution"
        /// configuration.
        /// </summary>
        private JsonObject Contribute(JsonObject args, string member)
        {
            JsonNode rules = Load("configurations.json").AsArray().First(c => (string)c["slug"] == "contribution")["settings"];
            List<JsonObject> board = boards[contributionBoard];
            JsonObject entry = board.FirstOrDefault(m => (string)m["member"] == member);
            if (entry == null)
            {
                entry = new JsonObject { ["member"] = member, ["name"] = (string)args["player"]?["name"] ?? member, ["score"] = 0L };
                board.Add(entry);
            }
            long oldEnergy = (long)entry["score"];
            long newEnergy = Math.Max(oldEnergy, (long)args["energy"]);
            long contributed = newEnergy - oldEnergy;
            entry["score"] = newEnergy;
            contributions++;

            JsonObject highscores = Highscores(contributionBoard, args, member);
            return new JsonObject
            {
                ["_current_timestamp"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 1000.0,
                ["contributed"] = new JsonObject
                {
                    ["contributed"] = contributed,
                    ["crystals"] = (int)Math.Ceiling(contributed / (double)(int)rules["crystal_theshold"]) * (int)rules["crystals"],
                    ["leaderboard"] = contributionBoard,
                    ["medals"] = (int)Math.Min(10, newEnergy / (int)rules["medal_threshold"]),
                    ["new_energy"] = newEnergy,
                    ["old_energy"] = oldEnergy
                },
                ["world"] = new JsonObject
                {
                    ["contributions"] = contributions,
                    ["contributors"] = board.Count,
                    ["energy"] = board.Sum(m => (long)m["score"])
                },
                ["highscores"] = new JsonArray(highscores),
                ["member"] = highscores["member"].DeepClone()
            };
        }

        /// <summary>
        /// The board's members ranked by score (the first 50), the ones among the request's "friends" (with
        /// the player; none when the request names no friends) and the player's own entry.
        /// </summary>
        private JsonObject Highscores(string board, JsonObject args, string member)
        {
            HashSet<string> friends = new HashSet<string>((args["friends"] as JsonArray ?? new JsonArray()).Select(f => "fb-" + f));
            List<JsonObject> ranked = boards[board].OrderByDescending(m => (long)m["score"]).ToList();
            JsonArray top = new JsonArray();
            JsonArray friendList = new JsonArray();
            JsonObject self = null;
            for (int i = 0; i < ranked.Count; i++)
            {
                string id = (string)ranked[i]["member"];
                JsonObject entry = new JsonObject { ["member"] = id, ["name"] = (string)ranked[i]["name"], ["rank"] = i + 1, ["score"] = (long)ranked[i]["score"] };
                if (i < 50)
                {
                    top.Add(entry.DeepClone());
                }
                if (friends.Contains(id) || id == member)
                {
                    friendList.Add(entry.DeepClone());
                }
                if (id == member)
                {
                    self = entry;
                }
            }
            return new JsonObject
            {
                ["name"] = board,
                ["board"] = top,
                ["friends"] = friends.Count > 0 ? friendList : null,
                ["member"] = self ?? new JsonObject { ["member"] = member, ["name"] = member, ["rank"] = ranked.Count + 1, ["score"] = 0 }
            };
        }

        /// <summary>
        /// The request's data: iv:key:data, the AES key wrapped with this server's RSA key. Null when it
        /// is missing or does not decrypt.
        /// </summary>
        private string Decrypt(string encrypted)
        {
            string[] parts = encrypted == null ? new string[0] : encrypted.Split(':');
            if (parts.Length != 3)
            {
                return null;
            }
            try
            {
                byte[] aesKey = key.Decrypt(Convert.FromBase64String(parts[1]), RSAEncryptionPadding.Pkcs1);
                using (Aes aes = Aes.Create())
                {
                    aes.Key = aesKey;
                    byte[] plain = aes.DecryptCbc(Convert.FromBase64String(parts[2]), Convert.FromBase64String(parts[0]), PaddingMode.PKCS7);
                    return Encoding.ASCII.GetString(plain);
                }
            }
            catch (Exception e) when (e is FormatException || e is CryptographicException || e is ArgumentException)
            {
                return null;
            }
        }

        private string BundleFile(string path)
        {
            string file = Path.GetFullPath(Path.Combine(data, path));
            return file.StartsWith(Path.Combine(data, "bundles") + Path.DirectorySeparatorChar) && File.Exists(file) ? file : null;
        }

        private JsonNode Load(string file)
        {
            return JsonNode.Parse(File.ReadAllText(Path.Combine(data, file)));
        }

        private static string Error(int code, string message)
        {
            return new JsonObject { ["code"] = code, ["message"] = message }.ToJsonString();
        }

        /// <summary>
        /// A self-signed certificate for 127.0.0.1 and localhost, made anew at each start.
        /// </summary>
        private static X509Certificate2 Certificate()
        {
            using (RSA tlsKey = RSA.Create(2048))
            {
                CertificateRequest request = new CertificateRequest("CN=127.0.0.1", tlsKey, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                SubjectAlternativeNameBuilder names = new SubjectAlternativeNameBuilder();
                names.AddIpAddress(IPAddress.Loopback);
                names.AddDnsName("localhost");
                request.CertificateExtensions.Add(names.Build());
                using (X509Certificate2 made = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(30)))
                {
                    return X509CertificateLoader.LoadPkcs12(made.Export(X509ContentType.Pfx), null);
                }
            }
        }
    }
}
