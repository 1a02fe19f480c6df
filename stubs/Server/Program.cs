// Stand-in for the game's server (TELRILOR anonymous accounts, login sessions, online messages, id
// mapping, complaints tickets, Upsight tracking, the i18n upload), for the payments server (products,
// Google purchase verification, PIN codes) and for the Google REST calls of GooglePlusService (people
// batch, picture, achievements). A plain HttpListener on 127.0.0.1, port from the command line. State is
// kept in memory (the accounts optionally in a file); its data files (settings.json, products.json, pins.json, i18n/) sit beside this file.
// The paths are the ones in src/Resources/Data/config.xml; payments answer under /pmts and /pmts/secure.
// A request with Accept-Charset: iso-8859-1 gets its JSON in Latin-1. A request with Accept-Encoding: gzip
// gets a 200 body gzipped, marked X-Calnorex-Content-Encoding: gzip.
using System.IO.Compression;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Web;

if (args.Length < 1 || !int.TryParse(args[0], out int port)) { Console.Error.WriteLine("usage: Server PORT"); return 2; }
string dataDir = AppContext.BaseDirectory;
JsonNode settings = JsonNode.Parse(File.ReadAllText(Path.Combine(dataDir, "settings.json")));
JsonArray products = JsonNode.Parse(File.ReadAllText(Path.Combine(dataDir, "products.json"))).AsArray();
JsonArray pins = JsonNode.Parse(File.ReadAllText(Path.Combine(dataDir, "pins.json"))).AsArray();
var st = new State();
// An optional second argument names a file that keeps the accounts across restarts, as a real server would.
string accountsFile = args.Length > 1 ? args[1] : null;
var fields = new JsonSerializerOptions { IncludeFields = true };
if (accountsFile != null && File.Exists(accountsFile)) st.Accounts = JsonSerializer.Deserialize<List<Account>>(File.ReadAllText(accountsFile), fields);
var plain = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
const string MarketClass = "com.calnorex.game.flex.command.market.ReceiveMarketTrucksRemoteCommand";
string[] upsightCommands = { "apa", "cpu", "pgr", "apr", "evt", "ins", "inr", "nes", "nei", "mtu", "pst", "psr", "ucc" };

var listener = new HttpListener();
listener.Prefixes.Add($"http://127.0.0.1:{port}/");
listener.Start();
Console.WriteLine($"listening on 127.0.0.1:{port}");
while (true)
{
    var ctx = await listener.GetContextAsync();
    _ = Task.Run(() => Serve(ctx));
}

void Serve(HttpListenerContext ctx)
{
    var req = ctx.Request;
    byte[] body;
    using (var ms = new MemoryStream()) { req.InputStream.CopyTo(ms); body = ms.ToArray(); }
    Reply r;
    try { lock (st) { r = Route(req, body); if (accountsFile != null) File.WriteAllText(accountsFile, JsonSerializer.Serialize(st.Accounts, fields)); } }
    catch (Exception e) { r = Json(500, new JsonObject { ["error"] = e.Message }); }
    Console.WriteLine($"{req.HttpMethod} {req.Url.PathAndQuery} -> {r.Status}");
    if ((req.Headers["Accept-Charset"] ?? "").Contains("iso-8859-1", StringComparison.OrdinalIgnoreCase) && r.Type.EndsWith("charset=utf-8"))
    {
        // A client that asks for Latin-1 gets the text in it, named in Content-Type.
        r = r with { Type = r.Type.Replace("utf-8", "ISO-8859-1"), Body = Encoding.Latin1.GetBytes(Encoding.UTF8.GetString(r.Body)) };
    }
    if (r.Status == 200 && (req.Headers["Accept-Encoding"] ?? "").Contains("gzip"))
    {
        // A client that accepts gzip gets the body packed, marked with the game's own header.
        using var packed = new MemoryStream();
        using (var gz = new GZipStream(packed, CompressionLevel.Optimal, true)) gz.Write(r.Body);
        r = r with { Body = packed.ToArray() };
        ctx.Response.AddHeader("X-Calnorex-Content-Encoding", "gzip");
    }
    ctx.Response.StatusCode = r.Status;
    ctx.Response.ContentType = r.Type;
    ctx.Response.ContentLength64 = r.Body.Length;
    ctx.Response.OutputStream.Write(r.Body);
    ctx.Response.Close();
}

Reply Route(HttpListenerRequest req, byte[] body)
{
    string path = req.Url.AbsolutePath, m = req.HttpMethod;
    string text = Encoding.UTF8.GetString(body);
    Match g;
    if (m == "POST" && path == "/telrilor/anonymous") return CreateAnonymous(Form(text));
    if (m == "POST" && path == "/telrilor/login") return Login(Parse(text));
    if (m == "POST" && path == "/telrilor/toTelrilorIds") return ToTelrilorIds(Form(text));
    if (m == "POST" && path == "/telrilor/toSocialIds") return ToSocialIds(Form(text));
    if (m == "POST" && path == "/game/online") return Online(Parse(text));
    if (m == "POST" && path == "/complaints/ticket") return Ticket(Parse(text));
    if (m == "POST" && (g = Regex.Match(path, @"^/complaints/ticket/(\d+)/attach$")).Success) return Attach(long.Parse(g.Groups[1].Value), req.ContentType, body);
    if (m == "GET" && (g = Regex.Match(path, @"^/upsight/([^/]+)/([^/]+)/?$")).Success) return Upsight(g.Groups[1].Value, g.Groups[2].Value, req.QueryString);
    if (m == "POST" && (g = Regex.Match(path, @"^/pmts(/secure)?/(product|products|billing|pin)$")).Success)
    {
        var f = Form(text);
        switch (g.Groups[2].Value)
        {
            case "product": return ProductById(f);
            case "products": return Products(f);
            case "billing": return Billing(f);
            default: return Pin(f);
        }
    }
    if (m == "GET" && path == "/uploads/i18n.zip") return I18nZip();
    // A native ad's main image: a blank 1x1 PNG under any name.
    if (m == "GET" && Regex.IsMatch(path, @"^/ads/[^/]+\.png$")) return new Reply(200, "image/png", Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg=="));
    if (m == "POST" && path == "/batch") return GoogleBatch(req.QueryString["key"], req.ContentType, text, req.Url.Authority);
    if (m == "GET" && (g = Regex.Match(path, @"^/plus/v1/people/([^/]+)$")).Success)
    {
        if (req.QueryString["key"] != (string)settings["googleApiKey"]) return GoogleError(400, "API key not valid");
        var p = Person(g.Groups[1].Value, req.QueryString["fields"], req.Url.Authority);
        return p == null ? GoogleError(404, "Not Found") : Json(200, p);
    }
    if (m == "POST" && (g = Regex.Match(path, @"^/games/v1/achievements/([^/]+)/unlock$")).Success) return Unlock(Bearer(req), g.Groups[1].Value);
    if (m == "GET" && path == "/games/v1/players/me/achievements") return Achievements(Bearer(req));
    return Json(404, new JsonObject { ["error"] = "no such endpoint: " + m + " " + path });
}

// ---- TELRILOR accounts and sessions ----

Reply CreateAnonymous(Dictionary<string, string> f)
{
    string gc = Get(f, "gc"), ct = Get(f, "ct");
    if (string.IsNullOrEmpty(gc) || string.IsNullOrEmpty(ct)) return Json(200, HadError("400", "gc and ct are required"));
    if (!Same(gc, settings["gameCodeTelrilor"])) return Json(200, HadError("403", "unknown game code " + gc));
    var a = st.NewAccount();
    a.Ids["anonymous"] = "A" + a.Uid;
    a.AnonToken = ct;
    long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    return Json(200, new JsonObject
    {
        ["hadError"] = false,
        ["token"] = new JsonObject { ["id"] = a.Ids["anonymous"], ["issued_at"] = now, ["expires"] = now + (long)settings["anonymousTtl"] }
    });
}

Reply Login(JsonNode q)
{
    if (q == null) return Json(400, HadError(400, "body is not JSON"));
    string net = NetName((string)q["network"]), sid = (string)q["auth"]?["socialId"], token = (string)q["auth"]?["token"];
    if (net == null || string.IsNullOrEmpty(sid) || string.IsNullOrEmpty(token))
        return Json(200, HadError(400, "network, auth.socialId and auth.token are required"));
    var a = st.Find(net, sid);
    if (net == "anonymous" && (a == null || a.AnonToken != token)) return Json(200, HadError(401, "unknown anonymous credentials"));
    var action = q["login_action"];
    if (action != null)
    {
        if ((string)action["name"] != "automerge") return Json(200, HadError(400, "unknown login action"));
        var o = action["options"];
        var target = st.ByTid((long?)o?["targetTelrilorId"] ?? 0);
        bool tryMerge = (bool?)o?["tryMerge"] ?? false, mayHaveGame = (bool?)o?["targetMayHaveGame"] ?? false;
        if (target == null) return Json(200, HadError(404, "unknown target account"));
        if (a == null)
        {
            if (!tryMerge) return Json(200, HadError(404, "unknown user"));
            if (!mayHaveGame && target.Ids.ContainsKey(net)) return Json(200, HadError(409, MergeInfo(target, target, net, sid)));
            a = mayHaveGame ? st.NewAccount() : target;   // drop the target's progress, or carry it over
            a.Ids[net] = sid;
        }
        else if (a != target && !mayHaveGame)
        {
            // The first such login asks the player which account to go on with; the same login
            // again is the answer to keep the target's progress: the target takes the social id.
            if (st.MergesAsked.Add((net, sid, target.Tid))) return Json(200, HadError(409, MergeInfo(a, target, net, sid)));
            st.MergesAsked.Remove((net, sid, target.Tid));
            a.Ids.Remove(net);
            a = target;
            a.Ids[net] = sid;
        }
    }
    else if (a == null)
    {
        a = st.NewAccount();
        a.Ids[net] = sid;
    }
    if (net == "gplus") st.GoogleTokens[token] = sid;
    int ttl = (int)settings["sessionTtl"];
    string sessionToken = RandomHex(16);
    st.Sessions[sessionToken] = (a, DateTime.UtcNow.AddSeconds(ttl));
    return Json(200, new JsonObject
    {
        ["hadError"] = false,
        ["session"] = new JsonObject { ["userId"] = a.Uid, ["telrilorId"] = a.Tid, ["token"] = sessionToken, ["ttl"] = ttl }
    });
}

// The merge data of a conflict: the account the credentials already belong to and the requested target.
string MergeInfo(Account other, Account target, string net, string sid) => new JsonObject
{
    ["telrilorId"] = other.Tid, ["userId"] = other.Uid, ["targetTelrilorId"] = target.Tid, ["network"] = net, ["socialId"] = sid
}.ToJsonString(plain);

Reply Online(JsonNode q)
{
    if (q == null) return Json(400, HadError("400", "body is not JSON"));
    var me = st.SessionAccount((string)q["session"]);
    if (me == null) return Json(200, HadError("401", "unknown or expired session"));
    if ((string)q["class"] != MarketClass) return Json(200, HadError("404", "unknown message class " + (string)q["class"]));
    int amount = (int?)q["data"]?["trucksAmount"] ?? -1;
    if (amount < 0) return Json(200, HadError("400", "data.trucksAmount is required"));
    var goods = settings["marketGoods"].AsArray();
    long dwell = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + (long)settings["marketDwellSeconds"] * 1000;
    var visitors = new JsonArray();
    foreach (var v in st.Accounts.Where(x => x != me).OrderByDescending(x => x.Tid).Take(amount))
    {
        // Each good is sold from its own slot of the truck; nobody has bought it yet.
        int slot = visitors.Count % goods.Count;
        var good = goods[slot];
        int item = (int)good["itemCode"], qty = (int)good["quantity"], price = (int)good["price"];
        visitors.Add(new JsonObject
        {
            ["seller"] = new JsonObject { ["telrilorId"] = v.Tid, ["id"] = v.Uid },
            ["userLevel"] = 1,
            ["bond"] = "NONE",
            ["offers"] = new JsonArray(new JsonObject
            {
                ["sellerId"] = v.Uid, ["marketId"] = 1, ["slot"] = slot, ["dwellTime"] = dwell, ["itemCode"] = item,
                ["quantity"] = qty, ["price"] = price, ["buyerId"] = 0, ["statUnit"] = (string)good["statUnit"],
                ["checkSum"] = (item * 31 + qty) * 31 + price, ["label"] = (string)good["label"]
            })
        });
    }
    return Json(200, new JsonObject { ["hadError"] = false, ["data"] = visitors });
}

Reply ToTelrilorIds(Dictionary<string, string> f)
{
    if (!Same(Get(f, "v_gc"), settings["gameCodeTelrilor"])) return Json(400, new JsonObject { ["error"] = "unknown game code" });
    var q = Parse(Get(f, "ids"));
    string net = NetName((string)q?["net"]);
    if (net == null || q["ids"] is not JsonArray ids) return Json(400, new JsonObject { ["error"] = "ids must be {net, ids:[...]}" });
    var result = new JsonArray();
    foreach (var id in ids) result.Add(st.Find(net, id?.ToString())?.Tid.ToString() ?? "");
    return Json(200, new JsonObject { ["ids"] = result });
}

Reply ToSocialIds(Dictionary<string, string> f)
{
    if (!Same(Get(f, "v_gc"), settings["gameCodeTelrilor"])) return Json(400, new JsonObject { ["error"] = "unknown game code" });
    if (Parse(Get(f, "ids"))?["ids"] is not JsonArray ids) return Json(400, new JsonObject { ["error"] = "ids must be {ids:[...]}" });
    var result = new JsonObject();
    foreach (var id in ids)
    {
        var a = long.TryParse(id?.ToString(), out long tid) ? st.ByTid(tid) : null;
        if (a == null || result.ContainsKey(a.Tid.ToString())) continue;
        var nets = new JsonObject();
        foreach (var kv in a.Ids) nets[kv.Key] = kv.Value;
        result[a.Tid.ToString()] = nets;
    }
    return Json(200, result);
}

// ---- complaints and tracking ----

Reply Ticket(JsonNode q)
{
    if (q == null) return Json(400, new JsonObject { ["error"] = "body is not JSON" });
    if (!Same((string)q["game"], settings["gameCodeComplaints"])) return Json(400, new JsonObject { ["error"] = "unknown game " + (string)q["game"] });
    if (string.IsNullOrEmpty((string)q["type"])) return Json(400, new JsonObject { ["error"] = "type is required" });
    long id = st.Tickets.Count + 1;
    st.Tickets[id] = new List<(string, int)>();
    return Json(200, new JsonObject { ["ticket"] = new JsonObject { ["id"] = id, ["type"] = (string)q["type"], ["email"] = (string)q["email"] } });
}

Reply Attach(long id, string contentType, byte[] body)
{
    if (!st.Tickets.TryGetValue(id, out var files)) return Json(404, new JsonObject { ["error"] = "no ticket " + id });
    var b = Regex.Match(contentType ?? "", "boundary=(.+)$");
    if (!b.Success) return Json(400, new JsonObject { ["error"] = "multipart boundary missing" });
    int before = files.Count;
    foreach (string part in Encoding.Latin1.GetString(body).Split("--" + b.Groups[1].Value.Trim('"')))
    {
        int sep = part.IndexOf("\r\n\r\n");
        var name = Regex.Match(part, "filename=\"([^\"]*)\"");
        if (sep < 0 || !name.Success) continue;
        string content = part.Substring(sep + 4);
        files.Add((name.Groups[1].Value, content.EndsWith("\r\n") ? content.Length - 2 : content.Length));
    }
    if (files.Count == before) return Json(400, new JsonObject { ["error"] = "no file in the request" });
    return Json(200, new JsonObject
    {
        ["ticket"] = new JsonObject { ["id"] = id, ["attachments"] = new JsonArray(files.Select(x => (JsonNode)new JsonObject { ["name"] = x.Item1, ["size"] = x.Item2 }).ToArray()) }
    });
}

Reply Upsight(string key, string command, System.Collections.Specialized.NameValueCollection q)
{
    if (key != (string)settings["upsightApiKey"]) return Json(403, new JsonObject { ["status"] = "error", ["message"] = "unknown api key" });
    if (!upsightCommands.Contains(command)) return Json(404, new JsonObject { ["status"] = "error", ["message"] = "unknown command " + command });
    string s = q["s"];
    if (string.IsNullOrEmpty(s) && command != "ucc") return Json(400, new JsonObject { ["status"] = "error", ["message"] = "s is required" });
    JsonNode data = null;
    if (q["data"] != null)
    {
        try { data = JsonNode.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(q["data"].Replace("-", "/").Replace("_", "+")))); }
        catch (Exception) { return Json(400, new JsonObject { ["status"] = "error", ["message"] = "data is not base64 JSON" }); }
    }
    s ??= "";
    st.Upsight[s] = st.Upsight.GetValueOrDefault(s) + 1;
    return Json(200, new JsonObject { ["status"] = "ok", ["command"] = command, ["s"] = s, ["events"] = st.Upsight[s], ["data"] = data });
}

Reply I18nZip()
{
    string dir = Path.Combine(dataDir, "i18n");
    using var ms = new MemoryStream();
    using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
        foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(x => x))
            zip.CreateEntryFromFile(file, Path.GetRelativePath(dir, file).Replace('\\', '/'));
    return new Reply(200, "application/zip", ms.ToArray());
}

// ---- payments ----

JsonObject ProductJson(JsonNode p, string promo)
{
    var pr = promo == null ? null : p["promos"]?[promo];
    return new JsonObject
    {
        ["name"] = (string)p["name"], ["type"] = (string)p["type"],
        ["amount"] = (int)(pr ?? p)["amount"], ["origAmount"] = (int)p["amount"],
        ["paymentCurrency"] = (string)p["currency"], ["exchangeToUSD"] = (double)p["exchangeToUSD"],
        ["price"] = (int)(pr ?? p)["price"], ["origPrice"] = (int)p["price"], ["promo"] = pr != null
    };
}

JsonNode FindProduct(string name) => products.FirstOrDefault(p => (string)p["name"] == name);

Reply ProductById(Dictionary<string, string> f)
{
    var p = FindProduct(Get(f, "pid"));
    return p == null ? Json(404, new JsonObject { ["error"] = "no product " + Get(f, "pid") }) : Json(200, ProductJson(p, null));
}

Reply Products(Dictionary<string, string> f)
{
    if (!Same(Get(f, "a"), settings["gameCodePmts"])) return Json(400, new JsonObject { ["error"] = "unknown app code " + Get(f, "a") });
    string method = Get(f, "m");
    if (string.IsNullOrEmpty(method)) return Json(400, new JsonObject { ["error"] = "m is required" });
    var list = products.Where(p => p["methods"].AsArray().Any(x => (string)x == method)).Select(p => (JsonNode)ProductJson(p, Get(f, "pr")));
    return Json(200, new JsonArray(list.ToArray()));
}

// Google purchase: dat is the purchase JSON, sig is base64(HMAC-SHA256(billingKey, dat)), the key the game
// hands to the store (GameSettings.SecureBillingKey). A verified order answers the same on a repeat.
Reply Billing(Dictionary<string, string> f)
{
    string dat = Get(f, "dat"), sig = Get(f, "sig");
    if (string.IsNullOrEmpty(dat) || string.IsNullOrEmpty(sig)) return Json(400, new JsonObject { ["error"] = "dat and sig are required" });
    var purchase = Parse(dat);
    string orderId = (string)purchase?["orderId"], productId = (string)purchase?["productId"];
    if (orderId == null || productId == null) return Json(400, new JsonObject { ["error"] = "dat must hold orderId and productId" });
    JsonObject Status(int s, long tx) => new JsonObject { ["s"] = s, ["oi"] = orderId, ["pi"] = productId, ["tx"] = tx };
    // Google Play signs purchase data with an RSA key, and the signature is checked against the
    // app's public key. This stub instead expects an HMAC-SHA256 of dat under the billingKey
    // setting, so a signature from the real store never passes here.
    string expected = Convert.ToBase64String(HMACSHA256.HashData(Encoding.UTF8.GetBytes((string)settings["billingKey"]), Encoding.UTF8.GetBytes(dat)));
    if (sig != expected) return Json(200, Status(401, 0));
    if (FindProduct(productId) == null) return Json(200, Status(404, 0));
    if (((int?)purchase["purchaseState"] ?? 0) != 0) return Json(200, Status(402, 0));
    if (!st.Orders.TryGetValue(orderId, out long tx)) st.Orders[orderId] = tx = st.Orders.Count + 1;
    return Json(200, Status(200, tx));
}

// PIN codes: sig2 = md5hex(type|id), unless pins.json gives the code a forged sig2 (a tampered reply).
Reply Pin(Dictionary<string, string> f)
{
    string code = Get(f, "code");
    if (string.IsNullOrEmpty(code) || !long.TryParse(Get(f, "telrilorId"), out long tid)) return Json(400, new JsonObject { ["error"] = "code and telrilorId are required" });
    JsonObject Failed(int status) => new JsonObject { ["dat"] = new JsonObject { ["status"] = status } };
    if (!Same(Get(f, "appCode"), settings["gameCodePmts"]) || st.ByTid(tid) == null) return Json(200, Failed(403));
    var pin = pins.FirstOrDefault(p => (string)p["code"] == code);
    if (pin == null) return Json(200, Failed(404));
    if (st.RedeemedPins.ContainsKey(code)) return Json(200, Failed(409));
    st.RedeemedPins[code] = tid;
    string type = (string)pin["type"], id = (string)pin["id"];
    return Json(200, new JsonObject
    {
        ["dat"] = new JsonObject { ["status"] = 200, ["product"] = new JsonObject { ["type"] = type, ["amount"] = (int)pin["amount"], ["id"] = id } },
        ["sig2"] = (string)pin["sig2"] ?? Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(type + "|" + id)))
    });
}

// ---- Google REST (people of the G+ accounts that logged in, achievements by bearer token) ----

JsonObject Person(string sid, string fields, string host)
{
    var a = st.Find("gplus", sid);
    if (a == null) return null;
    // The real people endpoint returns the profile the user set up. This stub makes one up from
    // the account: the display name is Player followed by the account's Tid, and only people whose
    // gplus social id logged in here are found.
    var p = new JsonObject
    {
        ["kind"] = "plus#person", ["id"] = sid, ["displayName"] = "Player " + a.Tid,
        ["image"] = new JsonObject { ["url"] = $"http://{host}/avatars/{sid}.png" }
    };
    if (string.IsNullOrEmpty(fields)) return p;
    // Google's partial-response fields parameter allows nested selections such as image(url) or
    // image/url. This stub only keeps top-level keys named exactly in a comma list, so such a
    // selection drops the whole image.
    var keep = fields.Split(',');
    foreach (var k in p.Select(x => x.Key).ToList()) if (!keep.Contains(k)) p.Remove(k);
    return p;
}

Reply GoogleBatch(string key, string contentType, string text, string host)
{
    if (key != (string)settings["googleApiKey"]) return GoogleError(400, "API key not valid");
    var b = Regex.Match(contentType ?? "", "boundary=(.+)$");
    if (!b.Success) return GoogleError(400, "multipart boundary missing");
    string outB = "batch_" + RandomHex(6);
    var sb = new StringBuilder();
    foreach (string part in text.Split("--" + b.Groups[1].Value))
    {
        var get = Regex.Match(part, @"GET /plus/v1/people/([^?\s]+)(?:\?fields=(\S*))?");
        if (!get.Success) continue;
        string cid = Regex.Match(part, @"Content-ID: <([^>]*)>").Groups[1].Value;
        var p = Person(get.Groups[1].Value, get.Groups[2].Value, host);
        string status = p != null ? "200 OK" : "404 Not Found";
        var json = p ?? new JsonObject { ["error"] = new JsonObject { ["code"] = 404, ["message"] = "Not Found" } };
        sb.Append($"--{outB}\r\nContent-Type: application/http\r\nContent-ID: <response-{cid}>\r\n\r\n")
          .Append($"HTTP/1.1 {status}\r\nContent-Type: application/json; charset=UTF-8\r\n\r\n{json.ToJsonString(plain)}\r\n");
    }
    sb.Append($"--{outB}--\r\n");
    return new Reply(200, "multipart/mixed; boundary=" + outB, Encoding.UTF8.GetBytes(sb.ToString()));
}

Reply Unlock(string player, string achievement)
{
    if (player == null) return GoogleError(401, "Invalid Credentials");
    if (!st.Achievements.TryGetValue(player, out var set)) st.Achievements[player] = set = new List<string>();
    bool fresh = !set.Contains(achievement);
    if (fresh) set.Add(achievement);
    return Json(200, new JsonObject { ["kind"] = "games#achievementUnlockResponse", ["newlyUnlocked"] = fresh });
}

Reply Achievements(string player)
{
    if (player == null) return GoogleError(401, "Invalid Credentials");
    // The real Games API lists every achievement of the game with its state, whether hidden,
    // revealed or unlocked. This stub lists only the ids unlocked under this bearer token, all as
    // UNLOCKED.
    var items = st.Achievements.GetValueOrDefault(player, new List<string>())
        .Select(id => (JsonNode)new JsonObject { ["kind"] = "games#playerAchievement", ["id"] = id, ["achievementState"] = "UNLOCKED" });
    return Json(200, new JsonObject { ["kind"] = "games#playerAchievementListResponse", ["items"] = new JsonArray(items.ToArray()) });
}

// The G+ player whose login carried this bearer token, or null.
string Bearer(HttpListenerRequest req)
{
    string h = req.Headers["Authorization"] ?? "";
    // Google checks an OAuth access token itself. Here a bearer token is known only if a gplus
    // login carried it as auth.token, and it maps to that login's social id.
    return h.StartsWith("Bearer ") ? st.GoogleTokens.GetValueOrDefault(h.Substring(7)) : null;
}

Reply GoogleError(int code, string message) => Json(code, new JsonObject { ["error"] = new JsonObject { ["code"] = code, ["message"] = message } });

// ---- helpers ----

Reply Json(int status, JsonNode n) => new Reply(status, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(n.ToJsonString(plain)));

// The error form the client parses: code is text on the anonymous and online endpoints, a number on login.
static JsonObject HadError(JsonNode code, string message) => new JsonObject { ["hadError"] = true, ["error"] = new JsonObject { ["code"] = code, ["message"] = message } };

static JsonNode Parse(string text)
{
    try { return string.IsNullOrEmpty(text) ? null : JsonNode.Parse(text); } catch (Exception) { return null; }
}

static Dictionary<string, string> Form(string text)
{
    var nv = HttpUtility.ParseQueryString(text);
    return nv.AllKeys.Where(k => k != null).ToDictionary(k => k, k => nv[k]);
}

static string Get(Dictionary<string, string> f, string key) => f.GetValueOrDefault(key);

static bool Same(string value, JsonNode setting) => string.Equals(value, (string)setting, StringComparison.OrdinalIgnoreCase);

// Network names as the code sends them: SocialNetwork names in any case, or "gplus" for Google+.
static string NetName(string n)
{
    switch (n?.ToLowerInvariant())
    {
        case "anonymous": return "anonymous";
        case "facebook": return "facebook";
        case "gplus": case "googleplus": return "gplus";
        case "gamecenter": return "gamecenter";
        default: return null;
    }
}

static string RandomHex(int bytes) => Convert.ToHexStringLower(RandomNumberGenerator.GetBytes(bytes));

record Reply(int Status, string Type, byte[] Body);

class Account
{
    public long Tid, Uid;
    public string AnonToken;
    public Dictionary<string, string> Ids = new Dictionary<string, string>();   // network -> social id
}

class State
{
    public List<Account> Accounts = new List<Account>();
    public Dictionary<string, (Account Account, DateTime Expires)> Sessions = new Dictionary<string, (Account, DateTime)>();
    public Dictionary<string, string> GoogleTokens = new Dictionary<string, string>();
    public HashSet<(string, string, long)> MergesAsked = new HashSet<(string, string, long)>();   // network, social id, target asked about
    public Dictionary<string, List<string>> Achievements = new Dictionary<string, List<string>>();
    public Dictionary<string, long> Orders = new Dictionary<string, long>();
    public Dictionary<string, long> RedeemedPins = new Dictionary<string, long>();
    public Dictionary<long, List<(string, int)>> Tickets = new Dictionary<long, List<(string, int)>>();
    public Dictionary<string, int> Upsight = new Dictionary<string, int>();

    public Account NewAccount()
    {
        var a = new Account { Uid = Accounts.Count + 1, Tid = 1000 + Accounts.Count + 1 };
        Accounts.Add(a);
        return a;
    }

    public Account Find(string net, string sid) => Accounts.FirstOrDefault(a => a.Ids.TryGetValue(net, out var s) && s == sid);

    public Account ByTid(long tid) => Accounts.FirstOrDefault(a => a.Tid == tid);

    public Account SessionAccount(string token) =>
        token != null && Sessions.TryGetValue(token, out var s) && s.Expires > DateTime.UtcNow ? s.Account : null;
}
